/*
 * Operations an external process entry can name: calculation, assignment, creation, scene moves
 * and loads, dao and method execution, and six control-flow forms from control_if to
 * control_continue.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalProcessType
    {
        //計算
        calc, 
        
        //代入
        assign,
        
        //インスタンスを生成
        create,
        
        //シーンを移動
        move_scene,

        //シーンをロード
        load_scene,

        // Dao を実行
        execute_dao,

        // メソッドを実行
        method,

        //制御
        control_if,
        control_for,
        control_while,
        control_return,
        control_break,
        control_continue
    }
}
