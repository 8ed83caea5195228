/*
 * Ribbon view model that turns button commands into Prism events: RefreshCommand publishes
 * ReportRefreshEvent, which ReportDataViewModel handles, and ActionCommand publishes ReportEvent
 * carrying the action string.
 */
using PrideZa.Store.States;
using Prism.Commands;
using Prism.Events;
using Redux;
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Mvvm;
using SybeZo;

namespace PrideZa.ViewModels.Ribbon
{
	public class ReportTabViewModel : ReduxViewModelBase<State>
	{
		public ReportTabViewModel(IStore<State> store, IEventAggregator eventAggregator)
			: base(store, null)
		{
			// DistinctUntilChanged makes OnStateChanged run only when the projected value differs
			// from the previous one.
			store.DistinctUntilChanged((State s) => WindowDesigner.NavigateRegistry(s)).Subscribe(OnStateChanged);

			RefreshCommand = new DelegateCommand<bool?>((bool? forceRefresh) =>
				eventAggregator.GetEvent<ReportRefreshEvent>().Publish(AssistantContext.NavigateRegistry(PageOptions.NavigateRegistry(ref forceRefresh))));
			ActionCommand = new DelegateCommand<string>((string action) => eventAggregator.GetEvent<ReportEvent>().Publish(LineSite.NavigateRegistry(action)));
		}

		public ICommand ActionCommand { get; }
		public ICommand RefreshCommand { get; }
		private void OnStateChanged(State state)
		{
		}
	}
}
