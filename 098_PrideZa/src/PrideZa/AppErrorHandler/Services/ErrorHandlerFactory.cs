namespace PrideZa.AppErrorHandler.Services
{
    using global::PrideZa.AppErrorHandler.Interfaces;

    /// <summary>
    /// Gives the views the program's error handler.
    /// </summary>
    public static class ErrorHandlerFactory
    {
        private static readonly IErrorHandler Instance = new ErrorHandler();

        public static IErrorHandler GetErrorHandlerInstance()
        {
            return Instance;
        }
    }
}
