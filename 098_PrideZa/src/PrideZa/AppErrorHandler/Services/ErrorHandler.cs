namespace PrideZa.AppErrorHandler.Services
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using global::PrideZa.AppErrorHandler.Interfaces;
    using global::PrideZa.Diagnostics;

    /// <summary>
    /// Logs the error, then shows it in an OK dialog on the application's UI thread, titled like the
    /// main window unless a title is given. A program without a WPF application (a service, a
    /// test) only logs it.
    /// </summary>
    public class ErrorHandler : IErrorHandler
    {
        public async Task HandleErrorAsync(IIdeaLogger ideaLogger, Exception exception, string message, string dialogTitle = null, ErrorHandlingParameters parameters = null)
        {
            ideaLogger.LogError(message, exception);

            Application application = Application.Current;
            if (application == null)
            {
                return;
            }

            string dialogMessage = parameters?.DialogMessage ?? message;
            string title = dialogTitle ?? application.MainWindow?.Title;
            await application.Dispatcher.InvokeAsync(() =>
            {
                ideaLogger.LogDebug($"Showing OK error dialog to the user with text '{dialogMessage}'.");
                MessageBox.Show(dialogMessage, title, MessageBoxButton.OK, MessageBoxImage.Error);
                ideaLogger.LogDebug("Error dialog was closed.");
            });
        }
    }
}
