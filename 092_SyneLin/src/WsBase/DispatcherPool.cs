/*
 * Hands out WPF dispatchers, each running on its own new background STA thread that owns a hidden
 * window. GetDispatcher starts that thread and blocks on the shared reset event until
 * ThreadStartingPoint has stored the window in the StartThreadParam, then returns the window's
 * dispatcher. ReleaseDispatcher shuts the dispatcher down, which ends that thread's message loop.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace SyneLin.WsBase
{
    public class DispatcherPool : IDisposable
    {
        internal class StartThreadParam
        {
            #region Standard Methods
            public StartThreadParam()
            {
            }

            #endregion

            internal System.Windows.Window Wnd { get; set; }
        }

        private bool disposed = false;

        private object myLock = new object();

        ManualResetEvent mre = new ManualResetEvent(false);

        #region Standard cmp

        public DispatcherPool()
        {
        }

        #endregion

        /// <summary>
        /// Always false, so callers that check it before calling GetDispatcher take the pool path
        /// whenever a pool exists.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
				return false;
            }
        }

        /// <summary>
        /// Dispatcher v new window
        /// </summary>
        public System.Windows.Threading.Dispatcher GetDispatcher()
        {
            System.Windows.Threading.Dispatcher retDispatcher = null;

            // The lock guards the one shared event, so a second caller can't take the signal meant
            // for the first or reset it early.
            System.Threading.Monitor.Enter(myLock);

            try
            {
                // create a new thread to create a new wpf window and pump the Dispatcher
                StartThreadParam startParam = new StartThreadParam();
                System.Threading.Thread t = new System.Threading.Thread(ThreadStartingPoint);
                t.SetApartmentState(ApartmentState.STA);
                t.IsBackground = true;
                t.Start(startParam);
                this.mre.WaitOne();

                // Reset so that the next call waits for its own thread's signal.
                this.mre.Reset();

                // Wnd stays null when ThreadStartingPoint failed before storing the window; it
                // still set the event, so the wait above returns.
                if (startParam.Wnd == null)
                {
                    throw new InvalidOperationException("The dispatcher thread failed to create its window.");
                }

                retDispatcher = startParam.Wnd.Dispatcher;

                return retDispatcher;
            }
            finally
            {
                System.Threading.Monitor.Exit(myLock);
            }
        }

        /// <summary>
        /// Ukonci dispatcher
        /// </summary>
        /// <param name="dispatcher"></param>
        public void ReleaseDispatcher(System.Windows.Threading.Dispatcher dispatcher)
        {
            try
            {
                // Any exception from the shutdown is swallowed.
                dispatcher.InvokeShutdown();
            }
            catch
            {
            }
        }

        private void ThreadStartingPoint(object data)
        {
            bool signalled = false;
            try
            {
                StartThreadParam p = data as StartThreadParam;
                // The window is created and shown on this thread, so its Dispatcher belongs to
                // this thread; it is then collapsed to keep it hidden.
                Window1 window1 = new Window1();
                window1.Show();
                window1.Visibility = System.Windows.Visibility.Collapsed;
                p.Wnd = window1;
                mre.Set();
                signalled = true;
                // Pumps messages until ReleaseDispatcher calls InvokeShutdown, after which the
                // thread ends.
                System.Windows.Threading.Dispatcher.Run();
            }
            catch
            {
                // Set the event only if it wasn't set yet, so GetDispatcher never waits forever on
                // a failed start.
                if (!signalled)
                {
                    mre.Set();
                }
            }
        }

        #region IDisposable Members 

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Marks the pool disposed and closes the wait handle. Running dispatcher threads end through ReleaseDispatcher.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.mre.Close();
                }
                this.disposed = true;
            }
        }

        #endregion

    }
}
