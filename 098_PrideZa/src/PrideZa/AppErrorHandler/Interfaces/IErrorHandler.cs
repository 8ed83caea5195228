namespace PrideZa.AppErrorHandler.Interfaces
{
    using System;
    using System.Threading.Tasks;
    using global::PrideZa.Diagnostics;

    /// <summary>
    /// Handles an error that a view or a command caught: logs it and tells the user.
    /// </summary>
    public interface IErrorHandler
    {
        /// <summary>
        /// Logs the message with the exception through the caller's logger, then shows the user an
        /// error dialog with the parameters' dialog message, or the message where none is given.
        /// </summary>
        Task HandleErrorAsync(IIdeaLogger ideaLogger, Exception exception, string message, string dialogTitle = null, ErrorHandlingParameters parameters = null);
    }
}
