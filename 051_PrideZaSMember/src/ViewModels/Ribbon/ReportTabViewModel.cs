using GALVENO.UI.Common;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Mvvm;
using PrideZa.SMember.UI.Common;
using PrideZa.SMember.UI.Common.Events;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;
using Prism.Commands;
using Prism.Events;
using Redux;
using System;
using System.Reactive.Linq;
using System.Windows.Input;

namespace PrideZa.SMember.ViewModels.Ribbon
{
	/// <summary>
	/// Report tab view model
	/// </summary>
	public class ReportTabViewModel : ReduxViewModelBase
	{
		private bool needRefresh;
		private bool isEnabledExport = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportTabViewModel"/> class.
		/// </summary>
		/// <param name="store">app state store.</param>
		/// <param name="eventAggregator">event aggregator.</param>
		public ReportTabViewModel(IStore<SMemberState> store, IEventAggregator eventAggregator)
			: base(store, null)
		{
			// Re-evaluates export availability only when the report part of the input changes, not
			// on every store update.
			store.DistinctUntilChanged(s => new { Report = s.Input?.Report }).Subscribe(OnStateChanged);

			this.RefreshCommand = new DelegateCommand<bool?>(forceRefresh =>
			{
				// A null parameter from the binding is treated as a non-forced refresh.
				eventAggregator.GetEvent<ReportRefreshEvent>().Publish((forceRefresh ?? false).ToMessage());
				this.NeedRefresh = false;
			});

			this.ActionCommand = new DelegateCommand<string>(action =>
				eventAggregator.GetEvent<ReportEvent>().Publish(action.ToMessage()));

			// Delivered on the UI thread because NeedRefresh is bound and may be raised from a
			// background publisher.
			eventAggregator.GetEvent<ReportRefreshNeedEvent>().Subscribe(
				() => this.NeedRefresh = true,
				ThreadOption.UIThread);
		}

		/// <summary>
		/// Gets command for report actions.
		/// </summary>
		public ICommand ActionCommand { get; }

		/// <summary>
		/// Gets a value indicating whether is toolbutton export enabled or not.
		/// </summary>
		public bool IsEnabledExport
		{
			get => this.isEnabledExport;
			set => this.SetProperty(ref this.isEnabledExport, value);
		}

		/// <summary>
		/// Gets a value indicating whether the report need to be refreshed.
		/// </summary>
		public bool NeedRefresh
		{
			get => this.needRefresh;
			set => this.SetProperty(ref this.needRefresh, value);
		}

		/// <summary>
		/// Gets command for refresh of the report.
		/// </summary>
		public ICommand RefreshCommand { get; }

		private void OnStateChanged(SMemberState state)
		{
			// A missing feature entry counts as unrestricted; a present entry must hold a bool or
			// the cast throws.
			CI.Common.DE.Instance.Data.TryGetValue(874, out object exportRestriction);
			this.IsEnabledExport = exportRestriction == null || !(bool)exportRestriction;

			// Export stays enabled only if neither restriction is set; this second check can only
			// turn it off.
			CI.Common.DE.Instance.Data.TryGetValue(1030, out object reportRestriction);
			this.IsEnabledExport = this.IsEnabledExport && (reportRestriction == null || !(bool)reportRestriction);
		}
	}
}
