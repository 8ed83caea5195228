using Autodesk.Revit.UI;
using System.Threading;

namespace PrideZa.Revit
{
    /// <summary>
    /// Typed class for raise event
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    public abstract class RevitEventWrapper<T, R> : IExternalEventHandler
    {
        /// <summary>
        /// Semapfore for checking if they are processing arguments
        /// </summary>
        public Semaphore resutSemapfore;

        /// <summary>
        /// Guards savedArgs and savedResult between the calling thread and the Revit API thread.
        /// </summary>
        private readonly object @lock;

        private T savedArgs;

        private R savedResult;

        private readonly ExternalEvent revitEvent;

        /// <summary>
        /// Constructor 
        /// </summary>
        protected RevitEventWrapper()
        {
            // A single slot: Raise takes it and Execute releases it, so only one request is in
            // flight at a time.
            resutSemapfore = new Semaphore(1, 1);
            revitEvent = ExternalEvent.Create(this);
            @lock = new object();
        }

        /// <summary>
        /// Run the code in Revit context
        /// </summary>
        /// <param name="app"></param>
        public void Execute(UIApplication app)
        {
            T args;
            R result = default;
            lock (@lock)
            {
                args = savedArgs;
            }
            // Runs on Revit's thread outside the lock, so a long operation does not block access
            // to the saved fields.
            try
            {
                result = Execute(app, args);
            }
            finally
            {
                lock (@lock)
                {
                    savedResult = result;
                    // Releasing here lets a waiting GetResuls continue; if Execute throws, it gets
                    // no result (the callers' error case) and the exception goes on to Revit.
                    resutSemapfore.Release();
                }
            }
        }

        /// <summary>
        /// Get result
        /// </summary>
        /// <returns></returns>
        public R GetResuls()
        {
            // Blocks until Execute has released the slot taken by Raise, then releases it again so
            // the next Raise can proceed.
            resutSemapfore.WaitOne();
            R res = savedResult;
            // Cleared so a later read cannot return a stale result.
            savedResult = default;
            resutSemapfore.Release();

            return res;
        }

        /// <summary>
        /// Execute the opration implemented in descendatns
        /// </summary>
        /// <param name="app"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public abstract R Execute(UIApplication app, T args);

        /// <summary>
        /// get name
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Get event
        /// </summary>
        /// <returns></returns>
        public ExternalEvent GetEvent()
        {
            return revitEvent;
        }

        /// <summary>
        /// Trigger evet
        /// </summary>
        /// <param name="args"></param>
        public void Raise(T args)
        {
            // Waits until any earlier request's result has been produced before overwriting the
            // arguments.
            resutSemapfore.WaitOne();
            lock (@lock)
            {
                savedArgs = args;
            }
            // Only queues the call; Revit runs Execute later on its own thread.
            revitEvent.Raise();
        }
    }
}
