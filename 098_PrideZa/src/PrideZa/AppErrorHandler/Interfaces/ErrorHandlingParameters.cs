namespace PrideZa.AppErrorHandler.Interfaces
{
    /// <summary>
    /// How an error is shown to the user.
    /// </summary>
    public class ErrorHandlingParameters
    {
        /// <summary>
        /// The text of the error dialog, where it differs from the logged message.
        /// </summary>
        public string DialogMessage { get; set; }
    }
}
