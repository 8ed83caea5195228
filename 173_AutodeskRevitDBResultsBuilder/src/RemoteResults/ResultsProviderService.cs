using Autodesk.Revit.DB.ExternalService;
using System;
using System.Collections.Generic;

using Autodesk.Revit.UI;


namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    /// <summary>
    /// The user implementation for Multi-Server Service 
    /// </summary>
    public class ResultsProviderService : IMultiServerService
    {
        public static ExternalServiceId Id = new ExternalServiceId(new Guid("559A170D-3F6B-40DA-A22D-56AFD7AB7074"));

        /// <summary>
        /// Register Service
        /// </summary>
        public static void RegisterService()
        {
            ResultsProviderService service = new ResultsProviderService();

            ExternalServiceOptions option = new ExternalServiceOptions();
            option.IsRecordable = false;
            // ExecutionKey is kept for ExecuteStartUpdater, which needs it to execute the service
            // later.
            ExecutionKey = ExternalServiceRegistry.RegisterService(service, option, ExecutionPolicy.Immediately);

            // This must follow registration, because AddServer looks the service up by Id.
            AddServer(new ResultsChangedServer());
        }

        static Guid ExecutionKey;

        static object lockerUpdater = new object();

        /// <summary>
        /// Install Updater in Revit from a normal thread.
        /// </summary>
        internal static void ExecuteStartUpdater()
        {
            // Serialises callers on different threads, so only one StartUpdater request runs at a
            // time.
            lock (lockerUpdater)
            {
                ExternalServiceRegistry.ExecuteService(ExecutionKey, ResultsChangedServer.Id.Guid, new StartUpdater());
            }
        }
    
        #region Provider Side
        /// <summary>
        /// Add the server which implements the IExternalServer.
        /// </summary>
        /// <param name="server">The instance of the server.</param>
        public static void AddServer(IResultsProviderServer server)
        {
            // If the service with Id is not registered yet, mss is null and the next line throws
            // NullReferenceException.
            MultiServerService mss = ExternalServiceRegistry.GetService(Id);
            mss.AddServer(server);
        }

        static object ExecuteResultsChangedLocker = new object();
        /// <summary>
        /// Maps each pending argument object to whether an external event has already been raised
        /// for it. Posting the same instance again while it is still pending makes Add throw
        /// ArgumentException.
        /// </summary>
        static Dictionary<ResultsChangedEventArgs, bool> resultsChangedEventArgsStack = new Dictionary<ResultsChangedEventArgs, bool>();

        /// <summary>
        /// Post a notification about external results changed event.
        /// It will execute the ExternalService for each registered providers
        /// and when the ExternalService is executed (in Revit's thread),
        /// it'll then trigger the ExternalEvent. The ExternalEvent will
        /// update the Results Builder UI.
        /// This method should be call by the provider from a thread external to Revit.
        /// </summary>
        /// <param name="data"></param>
        public static void ExecuteResultsChanged(ResultsChangedEventArgs data)
        {
            if (ProviderDispatcher.Current != null)
            {
                if (!ProviderDispatcher.Current.CheckAccess())
                {
                    // Invoke, not BeginInvoke, so the provider thread blocks here until the
                    // dispatcher thread has queued the notification by re-entering this method.
                    ProviderDispatcher.Current.Dispatcher.Invoke(ExecuteResultsChanged, data);
                    return;
                }
            }
            lock (ExecuteResultsChangedLocker)
            {
                if (RemoteResultsAccess.ExternalCommandMode)
                {
                    // You are outside of ExternalEvent's execution (in the command).
                    RemoteResultsAccess.OnProviderEvent(data);
                }
                else
                {
                    // Save the event to an internal list which contains all current changed and non-changed results arguments.
                    resultsChangedEventArgsStack.Add(data, false);

                    // When the event dispatch is processing, the stack collect (in resultsChangedEventArgsStack" all current results event notified during the operation.
                    // Now we have stored ResultsChangedEventArgs that needs to be process in the list, 
                    // we check if it's been already processed and count how many time we need to raise the external event.
                    // The ExternalEvent is queued in the request queue list of Revit, so we raise the 
                    // ExternalEvent once for each ResultsChangedEventArgs stored to process.
                    // 
                    //  We can not use only one event because:
                    // When the event is raised multiple time quickly, Revit will process one request, 
                    // then it may ignore the additional requests in the queue.
                    // Even if we set the KeepAlive to true, then it may not update the ExternalEvent needs to process multiple results
                    // changed event and will be only processing the latest results. 
                    // Otherwise, Revit may ignore the additional requests in the queue.
                    // We raise the event multiple times, each time there is a event to be notified.

                    int count = 0;
                    // The keys are copied because the loop writes values, and writing a Dictionary
                    // value during enumeration invalidates the enumerator in .NET Framework.
                    List<ResultsChangedEventArgs> keys = new List<ResultsChangedEventArgs>(resultsChangedEventArgsStack.Keys);
                    foreach (ResultsChangedEventArgs args in keys)
                    {
                        if (resultsChangedEventArgsStack[args] == false)
                        {
                            resultsChangedEventArgsStack[args] = true;
                            count++;
                        }
                    }

                    // One Raise per newly flagged entry. With two entries still false and one
                    // already true, count is 2 and Raise is called twice.
                    for (int i = 0; i < count; ++i)
                        RemoteResultsAccess.ExternalEvent.Raise();
                }
            } //lock
        }

        /// <summary>
        /// Runs from the external event handler and drains every flagged entry in one pass, so
        /// later Raise calls from the same batch may find nothing left.
        /// </summary>
        internal static void ExectuteAllEvents()
        {
            if (resultsChangedEventArgsStack.Count > 0)
            {
                List<ResultsChangedEventArgs> keys = new List<ResultsChangedEventArgs>(resultsChangedEventArgsStack.Keys);
                foreach (ResultsChangedEventArgs args in keys)
                {
                    if (resultsChangedEventArgsStack[args] == true)
                    {
                        // The entry is removed before OnProviderEvent, so the handler can post the
                        // same instance again. Entries still false are left for a later pass.
                        resultsChangedEventArgsStack.Remove(args);

                        // Only call this for the event queued by RaiseResultsProviderEvent.
                        RemoteResultsAccess.OnProviderEvent(args);
                    }
                }
            }
        }

        #endregion

        public bool CanExecute(IExternalServer server, Document document, IExternalData data)
        {
            // Only IResultsProviderServer implementations run, and Execute relies on that cast.
            if (server is IResultsProviderServer)
                return true;
            else
                return false;
        }

        public bool Execute(IExternalServer server, Document document, IExternalData data)
        {
            return (server as IResultsProviderServer).Execute(document, data);
        }

        public string GetDescription()
        {
            return "Results Builder service";
        }

        public string GetName()
        {
            return "ResultsBuilderService";
        }

        public ExternalServiceId GetServiceId()
        {
            return Id;
        }

        public string GetVendorId()
        {
            return "JALRANIX";
        }

        public bool IsValidServer(IExternalServer server)
        {
            if (server is IResultsProviderServer)
                return true;
            else
                return false; 
        }

        public void OnServersChanged(Document document, ServerChangeCause cause, IList<Guid> oldServers)
        {

        }

        public DisparityResponse OnServersDisparity(Document document, IList<Guid> oldServers)
        {
            return DisparityResponse.Ignore;
        }


        /// <summary>
        /// A Stack, so queued actions run last-in, first-out.
        /// </summary>
        static Stack<Action> externalActions = new Stack<Action>();
        /// <summary>
        /// Run an action in external event.
        /// There is no effect when reordering the order of the
        /// operations in the action.
        /// </summary>
        /// <param name="action"></param>
        internal static void RunInternalAction(Action action)
        {
            // One Raise per action, but a single handler run drains the whole stack.
            externalActions.Push(action);

            RemoteResultsAccess.InternalExternalEvent.Raise();
        }

        /// <summary>
        /// Loops until the stack is empty, so actions pushed by a running action run in the same
        /// pass.
        /// </summary>
        internal static void ExectuteInternalActions()
        {
            while (externalActions.Count > 0)
            {
                Action action = externalActions.Pop();
                action();
            }
        }

    }

    class InternalExternalEventHandler : IExternalEventHandler
    {
        public void Execute(UIApplication api)
        {
            ResultsProviderService.ExectuteInternalActions();
        }

        public string GetName()
        {
            return "ResultBuilderProviderInternalExternalEventHandler";
        }

        public string GetDescription()
        {
            return "ResultsBuilder internal external event for provider notification.";
        }
    }

    class ProviderExternalEventHandler : IExternalEventHandler
    {
        public ResultsChangedEventArgs Arguments { get; set; }
        public void Execute(UIApplication api)
        {
            ResultsProviderService.ExectuteAllEvents();
        }

        public string GetName()
        {
            return "ResultBuilderProviderExternalEventHandler";
        }

        public string GetDescription()
        {
            return "ResultsBuilder external event for provider notification.";
        }
    }
}
