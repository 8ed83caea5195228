namespace SyneLin.Controls
{
    using System;
    using System.Windows;

    /// <summary>
    /// Modal dialog that calls OnLoaded once it is loaded and reports its DialogResult through
    /// Dialog_OnResultEvent when it closes.
    /// </summary>
    public class ModalDialogWindow : ModalDialogBase
    {
        public ModalDialogWindow()
        {
            this.Loaded += (s, e) => this.OnLoaded();
        }

        /// <summary>
        /// Raised when the dialog has closed, with its DialogResult.
        /// </summary>
        public event EventHandler<bool?> Dialog_OnResultEvent;

        /// <summary>
        /// Called when the dialog has been loaded.
        /// </summary>
        protected virtual void OnLoaded()
        {
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.Dialog_OnResultEvent?.Invoke(this, this.DialogResult);
        }
    }
}
