/*
 * Runs the member hidden check for one substructure on a worker thread and returns the client's
 * string result. Each call gets a fresh client from a factory built once with default settings. It
 * links the shared cancel event to that client, opens the project location, requests the result
 * for the given substructure id and closes the project. A finally block then unsubscribes,
 * disposes the client and publishes a progress change with false and empty text. Any exception
 * from the client faults the returned task.
 */
using System;
using System.Threading.Tasks;
using GALVENO.StructModel.Rule;
using GALVENO.UI.Common.Events;
using SyneLin.OpenModel.Connection;
using PrideZa.Plugin;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Prism.Events;
using Redux;

namespace PrideZa.Services
{
   public class MemberHiddenCalcService : IMemberHiddenCalcService
   {
      private readonly ProgressChangeEvent _progressChangeEvent;
      private readonly CancelEvent _cancelEvent;
      private MemberHiddenClientFactory _clientFactory;

      public MemberHiddenCalcService(IEventAggregator aggregator)
      {
         _clientFactory = new MemberHiddenClientFactory(ClientSettings.GetDefaultParameters());
         _progressChangeEvent = aggregator.GetEvent<ProgressChangeEvent>();
         _cancelEvent = aggregator.GetEvent<CancelEvent>();
      }

      public ProgressChangeEvent ProgressEvent => _progressChangeEvent;
      public CancelEvent CancelEvent => _cancelEvent;

      public Task<string> CalculateAsync(string projectLocation, int subStructureId)
      {
         var task = Task.Run(() =>
         {
            string results = null;
            MemberHiddenCheckClient client = _clientFactory.CreateClient();
            // Each call subscribes an action bound to its own client, so one cancel publish
            // reaches every call that is running.
            System.Action cancelAction = () => client.CancelRequestAsync();
            CancelEvent.Subscribe(cancelAction);
            try
            {
               client.OpenProjectAsync(projectLocation);
               results = client.GetMemberHiddenResult(subStructureId);
               client.CloseProject();
            }
            finally
            {
               if (client != null)
               {
                  CancelEvent.Unsubscribe(cancelAction);
                  client.Dispose();
               }
               ProgressEvent.Publish(new ProgressChangeArgs(false, "", ""));
            }

            return results;
         });

         return task;
      }
   }
}
