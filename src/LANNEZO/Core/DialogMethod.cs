/*
 * Callback type that receives the chosen dialog button as a DialogResult.
 */
namespace LANNEZO.Core
{
    public delegate void DialogMethod(DialogResult result);
}
