/*
 * Runs connection checks on a worker thread and returns their data. Each call creates its own
 * client from a factory that is built once with default settings. The call opens the given
 * project, reads the project info and passes the directory path of the first listed connection to
 * the client, which returns either hidden-check results or the selected connections. While the
 * client is alive, the shared cancel event is wired to that client's cancel request. A finally
 * block unsubscribes, disposes the client and publishes a progress change, so listeners get that
 * notice whether the call succeeds or throws.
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
using PrideZa.Diagnostics;
using System.Linq;

namespace PrideZa.Services
{
   public class ConnHiddenCalcService : IConnHiddenCalcService
   {
      /// <summary>
      /// Both events are resolved once from the aggregator and exposed through the properties
      /// below, so every call shares the same event instances.
      /// </summary>
      private readonly ProgressChangeEvent _progressChangeEvent;
      private readonly CancelEvent _cancelEvent;
      private ConnHiddenClientFactory _clientFactory;
      private bool _disposed;

      public ConnHiddenCalcService(IEventAggregator aggregator)
      {
         // The factory lives as long as the service, but each call asks it for a fresh client, so
         // calls never share a client.
         _clientFactory = new ConnHiddenClientFactory(ClientSettings.GetDefaultParameters());
         _progressChangeEvent = aggregator.GetEvent<ProgressChangeEvent>();
         _cancelEvent = aggregator.GetEvent<CancelEvent>();
      }

      public ProgressChangeEvent ProgressEvent => _progressChangeEvent;
      public CancelEvent CancelEvent => _cancelEvent;

      /// <summary>
      /// If the project info is null or lists no connections, the task returns null; any exception
      /// from the client faults the returned task.
      /// </summary>
      public Task<ConnectionResultsData> CalculateAsync(string project)
      {
         return Task.Run(() =>
         {
            ConnectionResultsData resultsData = null;
            ConnectionHiddenCheckClient client = _clientFactory.CreateClient();
            // The lambda captures this call's client, and every running call subscribes its own
            // action to the same event, so one cancel publish reaches each call active at that
            // moment.
            System.Action cancelAction = () => client.CancelRequestAsync();
            CancelEvent.Subscribe(cancelAction);
            try
            {
               client.OpenProjectAsync(project);
               var commandRequest = client.GetProjectInfo();
               if (commandRequest != null && commandRequest.Connections != null && commandRequest.Connections.Any())
               {
                  var firstConnectionInfo = commandRequest.Connections.First();
                  resultsData = client.GetHiddenResult(firstConnectionInfo.DirectoryPath);
               }
               client.CloseProject();
            }
            finally
            {
               if (client != null)
               {
                  // The action is unsubscribed before the client is disposed, so a later cancel
                  // publish is not routed to a disposed client.
                  CancelEvent.Unsubscribe(cancelAction);
                  client.Dispose();
               }
               // This runs on success and on failure, after cleanup, with false and empty text.
               ProgressEvent.Publish(new ProgressChangeArgs(false, "", ""));
            }

            return resultsData;
         });
      }

      /// <summary>
      /// Follows the same open, read, first-connection and cleanup sequence as CalculateAsync, but
      /// asks the client for the selected connections; returns null when no connection is listed.
      /// </summary>
      public Task<ConnectionData> GetConnectionModel(string project)
      {
         return Task.Run(() =>
         {
            ConnectionData connectionRequest = null;
            ConnectionHiddenCheckClient client = _clientFactory.CreateClient();
            System.Action cancelAction = () => client.CancelRequestAsync();
            CancelEvent.Subscribe(cancelAction);
            try
            {
               client.OpenProjectAsync(project);
               var commandRequest = client.GetProjectInfo();
               if (commandRequest != null && commandRequest.Connections != null && commandRequest.Connections.Any())
               {
                  var firstConnectionInfo = commandRequest.Connections.First();
                  connectionRequest = client.GetSelectedConnections(firstConnectionInfo.DirectoryPath);
               }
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

            return connectionRequest;
         });
      }

      /// <summary>
      /// The first call sets the flag, and later calls leave it set.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
         if (!_disposed)
         {
            _disposed = true;
         }
      }

      public void Dispose()
      {
         Dispose(disposing: true);
      }
   }
}
