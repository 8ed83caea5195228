/*
 * Runs one external calculation per call on a thread-pool thread and returns its XML text through
 * a Task. Each call gets its own client from the factory and links the shared cancel event to it
 * while the run lasts. Afterwards it removes that link, disposes the client and publishes a
 * progress change. Exceptions from the client are not caught here, so they fault the returned
 * Task.
 */
using PrideZa.Plugin;
using System;
using GALVENO.UI.Common.Events;
using System.Threading.Tasks;
using Prism.Events;
using PrideZa.Store.Services;

namespace PrideZa.Services
{
	public class MemberHiddenCalcService : IMemberHiddenCalcService
    {
        private MemberHiddenClientFactory _clientFactory;
        private ProgressChangeEvent _progressChangeEvent;
        private CancelEvent _cancelRequestedEvent;

        public MemberHiddenCalcService(IEventAggregator aggregator)
        {
            // The plugin is read once here, so every client comes from the plugin present when the
            // service was constructed.
            this._clientFactory = new MemberHiddenClientFactory(
                App.EditorContext.ChecklistPlugin
            );

            this._progressChangeEvent = aggregator.GetEvent<ProgressChangeEvent>();
            _cancelRequestedEvent = aggregator.GetEvent<CancelEvent>();
        }

        public ProgressChangeEvent ProgressEvent => _progressChangeEvent;

        public CancelEvent CancelEvent => _cancelRequestedEvent;

        public Task<string> CalculateAsync(string projectLocation, int subStructureId)
        {
            var task = Task.Run(() =>
            {
                string xmlResult = null;

                var client = this._clientFactory.Create();
                Action cancelHandler = () => client.Cancel();

                // Each concurrent call adds its own handler, so one publish of the cancel event
                // cancels every calculation that is running at that moment.
                _cancelRequestedEvent.Subscribe(cancelHandler);
                try
                {
                    client.SetProjectFileName(projectLocation);
                    xmlResult = client.Calculate(subStructureId);
                    client.CloseProject();
                }
                finally
                {
                    if (client != null)
                    {
                        _cancelRequestedEvent.Unsubscribe(cancelHandler);
                        client.Dispose();
                    }
                    
                    // This is published on success and on failure alike.
                    _progressChangeEvent.Publish(new ProgressChangeArgs(
                        false, 
                        string.Empty,
                        string.Empty
                    ));
                }

                return xmlResult;
            });

            return task;
        }
    }
}
