/*
 * Queues an action on a WPF dispatcher at the chosen priority. Its start and its return are logged
 * at debug level, and any exception it throws is logged as an error under the context text instead
 * of leaving the dispatcher callback.
 */
namespace PrideZa.AppErrorHandler
{
    using System;
    using System.Windows.Threading;
    using global::PrideZa.Diagnostics;

    public static class BeginInvokeExceptionHandler
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("apperr.begininvokeexhandler");

        /// <summary>
        /// Returns the DispatcherOperation at once; the action itself runs later on the
        /// dispatcher's thread, so the caller never sees its exceptions.
        /// </summary>
        public static DispatcherOperation BeginInvokeWithExceptionLogging(Dispatcher dispatcher, string exceptionContext, Action method, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal)
        {
            return dispatcher.BeginInvoke(
                dispatcherPriority,
                new System.Threading.ThreadStart(() =>
                {
                    try
                    {
                        ideaLogger.LogDebug($"{exceptionContext}: Calling method {method.Method.Name}...");
                        method();
                        ideaLogger.LogDebug($"{exceptionContext}: Returned from method {method.Method.Name}.");
                    }
                    catch (Exception e)
                    {
                        ideaLogger.LogError($"{exceptionContext}: method {method.Method.Name} failed", e);
                    }
                }));
        }
    }
}
