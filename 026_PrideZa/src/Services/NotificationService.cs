/*
 * Adapts the progress callback interface to the base progress class by forwarding exception,
 * progress and iteration messages unchanged to the matching protected base handlers.
 */
using SyneLin.WsBase.PlugIn.Framework;
using PrideZa.Plugin;
using PrideZa.Store.States;
using Prism.Events;
using Redux;
using System.Windows.Shell;

namespace PrideZa.Services
{
	public class NotificationService : CalculationProgress, IProgressCallback
    {

        private IStore<State> _store;

        /// <summary>
        /// The base is given the aggregator, an empty text and an indeterminate taskbar progress
        /// state.
        /// </summary>
        public NotificationService(IStore<State> store, IEventAggregator aggregator)
            : base(aggregator, string.Empty, TaskbarItemProgressState.Indeterminate)
        {
            _store = store;
        }

        public void ExceptionMessage(string function, string message)
        {
            base.OnExceptionMessage(function, message);
        }

        public void ProgressMessage(double percent, string message)
        {
            base.OnProgressMessage(percent, message);
        }

        public void IterationMessage(double percent, string message, string iteration)
        {
            base.OnIterationMessage(percent, message, iteration);
        }
    }
}
