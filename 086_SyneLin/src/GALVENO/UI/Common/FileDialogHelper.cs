using Microsoft.Win32;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// Asks the user for a file to open or to save to.
    /// </summary>
    public static class FileDialogHelper
    {
        /// <summary>
        /// The file the user picks to open, or null where the user cancels.
        /// </summary>
        public static string OpenFile(string filter, string title)
        {
            var dialog = new OpenFileDialog { Filter = filter, Title = title, CheckFileExists = true };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        /// <summary>
        /// The file the user picks to save to, offered under the file name given, or null where
        /// the user cancels.
        /// </summary>
        public static string SaveFile(string filter, string title, string fileName = "")
        {
            var dialog = new SaveFileDialog { Filter = filter, Title = title, FileName = fileName ?? string.Empty, OverwritePrompt = true };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }
    }
}
