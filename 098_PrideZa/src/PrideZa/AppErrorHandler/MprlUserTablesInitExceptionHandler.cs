/*
 * Handles a failed load of the Mprl user tables. It logs a warning with the file name from the
 * exception's Data, shows a modal warning owned by the window given to the constructor, and
 * reports HandlingResult.ShowMessageBox.
 */
namespace PrideZa.AppErrorHandler
{
    using System;
    using System.Windows;
    using global::PrideZa.Diagnostics.ExceptionHandler;

    public class MprlUserTablesInitExceptionHandler
    {
        private readonly Window mainWindow;

        public MprlUserTablesInitExceptionHandler(Window mainWindow)
        {
            this.mainWindow = mainWindow;
        }

        public HandlingResult HandleMprlUserTablesInitException(Exception ex, string sourceId)
        {
            var logger = global::PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("app.errorhandler");

            // "<null>" is logged and shown when the exception's Data has no "filename" entry.
            string filename = "<null>";
            if (ex.Data != null && ex.Data.Contains("filename"))
            {
                filename = ex.Data["filename"].ToString();
            }

            logger.LogWarning($"Loading of the Mprl user tables from file '{filename}' failed", ex);

            string message = PrideZa.Translation.Resources.MprlUserTablesLoadErrorMessage;
            string title = PrideZa.Translation.Resources.MprlUserTablesLoadErrorTitle;

            // The translated text is a format string that takes the file name as {0} and the
            // exception message as {1}.
            string errorMessage = string.Format(message, filename, ex.Message);

            logger.LogDebug($"Showing OK warning dialog to the user with text '{errorMessage}'.");
            logger.LogScreenViewInformation("Warning_MprlUserTablesLoadFailed");
            MessageBox.Show(mainWindow, errorMessage, title, MessageBoxButton.OK, MessageBoxImage.Warning);
            logger.LogDebug("Warning dialog was closed.");

            return HandlingResult.ShowMessageBox;
        }
    }
}
