// Stand-in for Prism's IDialogAware (Prism is not served here): the view model of a dialog view,
// handed the parameters when its dialog opens; it asks to close with a result.
using System;

namespace Prism.Services.Dialogs
{
    public interface IDialogAware
    {
        string Title { get; }

        event Action<IDialogResult> RequestClose;

        bool CanCloseDialog();

        void OnDialogOpened(IDialogParameters parameters);

        void OnDialogClosed();
    }
}
