/*
 * Turns the ribbon tab's commands into events. RefreshCommand publishes a report refresh request,
 * and ActionCommand publishes the given action string as a report event. The constructor also
 * subscribes to the store and calls OnStateChanged only when ReportTabState changes.
 */
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Mvvm;
using PrideZa.Store.States;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using Redux;
using Prism.Regions;

namespace PrideZa.ViewModels.Ribbon
{
    public class ReportTabViewModel : ReduxViewModelBase<State>
    {        
        public ReportTabViewModel(IStore<State> store, IEventAggregator eventAggregator) : base(store)
        {
            this.RefreshCommand = new DelegateCommand<bool?>((forceRefresh) => {
                // A null command parameter becomes false, so a refresh without a parameter is not
                // forced.
                eventAggregator.GetEvent<ReportRefreshEvent>().Publish(new ReportRefreshPayload(forceRefresh.GetValueOrDefault()));
            });
            this.ActionCommand = new DelegateCommand<string>((action) => {
                eventAggregator.GetEvent<ReportEvent>().Publish(new ReportEventOptions(action));
            });
            // DistinctUntilChanged on ReportTabState skips store updates that leave this tab's
            // state the same.
            var subscription = store.
                DistinctUntilChanged((s) => s.ReportTabState()).
                Subscribe((s) => {
                    this.OnStateChanged(s);                    
                });
        }

        public ICommand ActionCommand { get; }
        public ICommand RefreshCommand { get; }

        private void OnStateChanged(State state)
        {            
        }
    }
}
