/*
 * Dialog contract shown with or without a DialogMethod that receives OK or NG; title, body and
 * both button texts are offered as IVFMessage objects and as plain strings.
 */
namespace LANNEZO.Core
{
    public interface IVFDialog
    {
        void Show();
        void Show(DialogMethod d);
        IVFMessage Title { get; }
        IVFMessage Message { get; }
        IVFMessage ButtonOK { get; }
        IVFMessage ButtonNG { get; }
        string TitleMessage { get; }
        string MessageMessage { get; }
        string ButtonOKMessage { get; }
        string ButtonNGMessage { get; }
        DialogMethod CallBack { get; }
    }
}
