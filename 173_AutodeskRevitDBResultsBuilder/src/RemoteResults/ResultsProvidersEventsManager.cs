using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    /// <summary>
    /// This static class It manages the event related to Results Providers state.
    /// </summary>
    public static class ResultsProvidersEventsManager
    {
        #region Members

        /// <summary>
        /// An structure (internal) used to store sequences of results provider methods calls that call event providers for state notification synchronously or asynchronously.
        /// The actual sequences are: 
        /// A BeginUpdate - update - EndUpdate sequence for update notification (process that concern a Revit model update - after a transaction for example - calling the update method of all results provider implementations about that model element update); 
        /// A Begin(X) - (APIcall) - End(X) sequence for all results methods that have to notify the designer about operations like loading (processing loading data); 
        /// A BeginSequence(X) - (controlled provider dependant conditions) - EndSequence(X) sequence for an external series method calls handling.
        /// </summary>
        static Dictionary<ResultsProviderOperationType, int> counters = new Dictionary<ResultsProviderOperationType, int>();

        #endregion

        #region Private methods
        /// <summary>
        /// The first use of an operation creates its entry at 0 and then increments, so the first
        /// Begin gives 1.
        /// </summary>
        static void IncrementCounter(ResultsProviderOperationType operation)
        {
            lock (counters)
            {
                if (!counters.ContainsKey(operation))
                    counters.Add(operation, 0);
                counters[operation]++;
            }
        }

        /// <summary>
        /// An End for an operation never begun creates the entry at 0 without decrementing. After
        /// that, each End decrements with no floor: Begin, End, End gives 1, 0, -1.
        /// </summary>
        static void DecrementCounter(ResultsProviderOperationType operation)
        {
            lock (counters)
            {
                if (!counters.ContainsKey(operation))
                    counters.Add(operation,0);
                else
                    counters[operation]--;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// It notifies provider initiated calls of events' starting and ending.
        /// </summary>
        /// <remarks>This method is dedicated to internal use by derived classes.</remarks>
        /// <param name="args">The arguments of the provider event.<see cref="ResultsProviderEventArgs">ResultsProviderEventArgs</see></param>
        public static void RaiseResultsProviderEvent(ResultsProviderEventArgs args)
        {
            // Only Async events move the counters. Sync Begin/End pairs still reach subscribers
            // but are never counted.
            if (args.ControlType == ControlType.Async)
            {
                if (args.Type == ResultsProviderEventType.BeginSequence) IncrementCounter(ResultsProviderOperationType.Sequence);
                if (args.Type == ResultsProviderEventType.EndSequence) DecrementCounter(ResultsProviderOperationType.Sequence);
                if (args.Type == ResultsProviderEventType.BeginGet) IncrementCounter(ResultsProviderOperationType.Get);
                if (args.Type == ResultsProviderEventType.EndGet) DecrementCounter(ResultsProviderOperationType.Get);
                if (args.Type == ResultsProviderEventType.BeginUpdate) IncrementCounter(ResultsProviderOperationType.Update);
                if (args.Type == ResultsProviderEventType.EndUpdate) DecrementCounter(ResultsProviderOperationType.Update);
                if (args.Type == ResultsProviderEventType.BeginLoad) IncrementCounter(ResultsProviderOperationType.Load);
                if (args.Type == ResultsProviderEventType.EndLoad) DecrementCounter(ResultsProviderOperationType.Load);
                if (args.Type == ResultsProviderEventType.BeginQuery) IncrementCounter(ResultsProviderOperationType.Query);
                if (args.Type == ResultsProviderEventType.EndQuery) DecrementCounter(ResultsProviderOperationType.Query);
                if (args.Type == ResultsProviderEventType.BeginAction) IncrementCounter(ResultsProviderOperationType.Action);
                if (args.Type == ResultsProviderEventType.EndAction) DecrementCounter(ResultsProviderOperationType.Action);
            }

            ResultsProvidersEvent handler = internalProviderEvent;
            if (handler != null)
            {
                // When a ProviderDispatcher exists and this is another thread, the event is posted
                // with BeginInvoke and this call returns before handlers run. Otherwise handlers
                // run inline on the calling thread.
                if (ProviderDispatcher.Current != null)
                {
                    if (!ProviderDispatcher.Current.CheckAccess())
                    {
                        ProviderDispatcher.Current.Dispatcher.BeginInvoke(
                            () => handler.Invoke(null, args));
                        return;
                    }
                }
                handler.Invoke(null, args);
            }
        }


        /// <summary>  
        /// It returns the collection of provider initiated events currently in process, with each of the members having a provider executed methods calls counter.
        /// </summary>
        /// <param name="eventType">The type of the provider evet.</param>
        /// <returns>The state of asynchronous operation requested.</returns>
        public static int GetAsyncOperationCounter(ResultsProviderOperationType eventType)
        {
            // An operation type that was never counted reports 0.
            if (counters.ContainsKey(eventType))
                return counters[eventType];
            return 0;
        }
        #endregion

        #region Events
        static event ResultsProvidersEvent internalProviderEvent;
        static public event ResultsProvidersEvent ProviderEvent
        {
            add { internalProviderEvent += value; }
            remove { internalProviderEvent -= value; }
        }

        #endregion
    }
}
