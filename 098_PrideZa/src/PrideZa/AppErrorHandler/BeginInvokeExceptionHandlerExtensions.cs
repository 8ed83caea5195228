namespace PrideZa.AppErrorHandler
{
    using System;
    using System.Windows.Threading;

    /// <summary>
    /// <see cref="BeginInvokeExceptionHandler.BeginInvokeWithExceptionLogging"/> called on the dispatcher, as the
    /// application modules call it.
    /// </summary>
    public static class BeginInvokeExceptionHandlerExtensions
    {
        public static DispatcherOperation BeginInvokeWithExceptionLogging(this Dispatcher dispatcher, string exceptionContext, Action method, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal)
        {
            return BeginInvokeExceptionHandler.BeginInvokeWithExceptionLogging(dispatcher, exceptionContext, method, dispatcherPriority);
        }
    }
}
