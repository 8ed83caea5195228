// Stand-in for Prism's ButtonResult (Prism is not served here): how a dialog was closed; None
// when it was closed without a result.
namespace Prism.Services.Dialogs
{
    public enum ButtonResult
    {
        None,
        OK,
        Cancel,
        Yes,
    }
}
