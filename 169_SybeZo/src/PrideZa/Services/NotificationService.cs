/*
 * Reports calculation progress through the CalculationProgress base, which starts with empty text
 * and an indeterminate taskbar state. Each IProgressCallback method passes its arguments unchanged
 * to the base method of the same name.
 */
using System.Windows.Shell;
using SyneLin.WsBase.PlugIn.Framework;
using PrideZa.Plugin;
using PrideZa.Store.States;
using Prism.Events;
using Redux;

namespace PrideZa.Services
{
   public class NotificationService : CalculationProgress, IProgressCallback
   {
      private readonly IStore<State> _store;

      public NotificationService(IStore<State> store, IEventAggregator aggregator)
         : base(aggregator, "", TaskbarItemProgressState.Indeterminate)
      {
         _store = store;
      }

      public void ExceptionMessage(string function, string message)
      {
         base.ExceptionMessage(function, message);
      }

      public void ProgressMessage(double percent, string message)
      {
         base.ProgressMessage(percent, message);
      }

      public void IterationMessage(double percent, string message, string iteration)
      {
         base.IterationMessage(percent, message, iteration);
      }
   }
}
