namespace SyneLin.Controls
{
    using System.Windows;

    /// <summary>
    /// Modal dialog window owned by the application's main window and centred on it.
    /// </summary>
    public class ModalDialogBase : Window
    {
        public ModalDialogBase()
        {
            this.ShowInTaskbar = false;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            var main = Application.Current?.MainWindow;
            if (main != null && main != this && main.IsLoaded)
            {
                this.Owner = main;
            }
        }
    }
}
