/*
 * Field names shared across external process kinds, including arg1, arg2 and calc_operator, target
 * and value, judge with process and else_process, and default_value.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalProcessKey
    {
        type,
        process_type,
        arg1,
        arg2,
        calc_operator,
        target,
        value,
        game_object,
        scene_name,
        cgi,
        file,
        dao,
        method_key,
        args,
        judge,
        process,
        else_process,
        default_value,
        calc,
    }
}
