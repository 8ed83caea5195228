// Stand-in for WpfCustomFileDialog's SaveFileDialog: shows the system save dialog with the given
// settings. The system dialog can't host the add-on window of type T, so that window, made with
// the given data context, is shown first as a dialog of its own.
using System.Windows;

namespace WpfCustomFileDialog
{
    /// <summary>Where the add-on window stands beside the file dialog.</summary>
    public enum AddonWindowLocation
    {
        Right,
        Bottom,
    }

    public class SaveFileDialog<T> where T : FrameworkElement, new()
    {
        public object ChildWndDataContext { get; set; }

        public AddonWindowLocation FileDlgStartLocation { get; set; }

        public bool ValidateNames { get; set; }

        public bool CheckPathExists { get; set; }

        public string Title { get; set; }

        public string Filter { get; set; }

        public string InitialDirectory { get; set; }

        public string FileName { get; set; }

        public bool? ShowDialog()
        {
            var child = new T { DataContext = this.ChildWndDataContext };
            Window addon = child as Window ?? new Window { Content = child, SizeToContent = SizeToContent.WidthAndHeight, Title = this.Title };
            addon.ShowDialog();

            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                ValidateNames = this.ValidateNames,
                CheckPathExists = this.CheckPathExists,
                Title = this.Title,
                Filter = this.Filter,
                InitialDirectory = this.InitialDirectory,
                FileName = this.FileName,
            };
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                this.FileName = dialog.FileName;
            }

            return result;
        }
    }
}
