/*
 * Two outcomes a dialog reports, matching IVFDialog's ButtonOK and ButtonNG.
 */
namespace LANNEZO.Core
{
    public enum DialogResult
    {
        OK,
        NG
    }
}
