/*
 * Wraps HTML generation in a task that calls makeHtml with dir under a chosen UI culture. When
 * SharedAppData holds a dispatcher pool, the work runs on a fresh dispatcher thread from it, and
 * that dispatcher is shut down afterwards; otherwise it runs on the task's own thread. The task's
 * result is makeHtml's string, or null when the call was cancelled on the dispatcher.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Helper for HTML Service implementation.
    /// </summary>
    public static class WsServiceHTML
    {
		public static Task<string> CreateOutput(string dir,
            Func<string,string> makeHtml,
            CultureInfo culture)
        {
            // Returns an unstarted task, so the caller must Start it. Without a pool, makeHtml
            // runs on the task's thread with the requested culture, restored afterwards.
            return new Task<string>(() =>
                                        {
                                            string ret = null;
                                            // IsEmpty is always false, so this branch is taken
                                            // whenever a pool has been set.
                                            if (SharedAppData.DispatcherPool != null && !SharedAppData.DispatcherPool.IsEmpty)
                                            {
                                                Dispatcher dispatcherC15 = null;
                                                try
                                                {
                                                    // GetDispatcher blocks until a new STA thread with
                                                    // its own dispatcher is running.
                                                    dispatcherC15 = SharedAppData.DispatcherPool.GetDispatcher();
                                                    DispatcherOperation operationC15 =
                                                        dispatcherC15.InvokeAsync(
                                                            delegate()
                                                                {
                                                                    try
                                                                    {
                                                                        // The culture is set on the dispatcher thread and
                                                                        // not restored, because that thread ends when the
                                                                        // dispatcher is released.
                                                                        System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                                                                        ret = makeHtml(dir);
                                                                    }
																	catch (OperationCanceledException)
																	{
																		// A cancellation inside makeHtml yields a null
																		// result rather than a faulted task.
																		ret = null;
																	}
                                                                });
                                                    // Waits up to one day; any status other than
                                                    // Completed aborts the operation and faults the task
                                                    // with a TimeoutException.
                                                    if (operationC15.Wait(TimeSpan.FromDays(1)) != DispatcherOperationStatus.Completed)
                                                    {
                                                        operationC15.Abort();
                                                        throw new TimeoutException(Properties.Resources.TimeOutExceptionMsg);

                                                    }

                                                }
                                                finally
                                                {
                                                    // Released in every case, timeout included, which
                                                    // shuts down the dispatcher and ends its thread;
                                                    // null means GetDispatcher itself threw.
                                                    if (dispatcherC15 != null)
                                                        SharedAppData.DispatcherPool.ReleaseDispatcher(dispatcherC15);

                                                }
                                            }
                                            else
                                            {
                                                CultureInfo previousCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                                                try
                                                {
                                                    System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                                                    ret = makeHtml(dir);
                                                }
                                                finally
                                                {
                                                    System.Threading.Thread.CurrentThread.CurrentUICulture = previousCulture;
                                                }
                                            }
                                            // ret is written either by the dispatcher delegate
                                            // before Wait returns Completed or by makeHtml on this
                                            // thread.
                                            return ret;
                                        });
        }
    }
}
