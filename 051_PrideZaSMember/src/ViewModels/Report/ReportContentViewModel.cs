/*
 * Shows a generated report, either by building it through the report service or by reusing a
 * report file already on disk. The view model subscribes to report refresh events when
 * constructed, drops that subscription when navigated away and subscribes again on return. Both
 * navigation and refresh events go through CreateReport, which sets ReportUrl and raises its
 * change notification on the UI thread.
 */
namespace PrideZa.SMember.ViewModels.Report
{
	using GALVENO.UI.Common.Events;
	using PrideZa.SMember.UI;
	using PrideZa.SMember.Utils;
	using PrideZa.SMemberStore.Services;
	using Prism.Events;
	using Prism.Regions;
	using Prism.Services.Dialogs;
	using Redux;
	using SMemberStore.States;
	using System;
	using System.IO;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows.Shell;
	using PrideZa.SMember.Services;

	/// <summary>
	/// View model for report content.
	/// </summary>
	public class ReportContentViewModel : ReduxViewModelBase, INavigationAware
	{
		private readonly IReportService reportService;
		private readonly IEventAggregator myEventAggregator;
		private SubscriptionToken subscriptionToken;
		private readonly ITelemetryService telemetryService;

		/// <summary>
		/// Set when navigated away; it stops CreateReport from running and tells OnNavigatedTo that
		/// it must subscribe again.
		/// </summary>
		private bool isDeactivated;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportContentViewModel" /> class.
		/// </summary>
		public ReportContentViewModel(
			IStore<SMemberState> store,
			IReportService reportService,
			IEventAggregator eventAggregator,
			ITelemetryService telemetryService)
			: base(store, (IDialogService)null)
		{
			this.reportService = reportService;
			this.telemetryService = telemetryService;
			this.myEventAggregator = eventAggregator;
			this.subscriptionToken = this.myEventAggregator.GetEvent<ReportRefreshEvent>().Subscribe(this.OnRefreshReport, ThreadOption.UIThread);
		}

		/// <summary>
		/// Gets the report URL.
		/// </summary>
		/// <value>
		/// The report URL.
		/// </value>
		public Uri ReportUrl { get; private set; }

		/// <inheritdoc />
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			// Returning true lets navigation reuse this instance instead of creating a new one.
			return true;
		}

		/// <inheritdoc />
		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
			this.myEventAggregator.GetEvent<ReportRefreshEvent>().Unsubscribe(this.subscriptionToken);
			this.isDeactivated = true;
		}

		/// <inheritdoc />
		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			// Subscribes again only after a deactivation, because the constructor already
			// subscribed and a second subscription would build the report twice per event.
			if (this.isDeactivated)
			{
				this.isDeactivated = false;
				this.subscriptionToken = this.myEventAggregator.GetEvent<ReportRefreshEvent>().Subscribe(this.OnRefreshReport, ThreadOption.UIThread);
			}

			this.CreateReport();
		}

		private void OnRefreshReport(ReportRefreshPayload payload)
		{
			this.CreateReport(payload.ForceRefresh);
		}

		private void CreateReport(bool forceRefresh = false)
		{
			if (this.isDeactivated)
			{
				return;
			}

			if (this.reportService != null && this.store != null)
			{
				var state = this.store.State;
				string reportFolder = ReportUrlUtil.GetReportFolder(state.ModelConCreationData.ModelId, state.InputModel.ProjectName);

				// The report is built again when its folder does not exist or when the caller
				// forces a refresh.
				if (!Directory.Exists(reportFolder) | forceRefresh)
				{
					// Captured here because the continuation may run off the UI thread, and Post
					// sends the property change back to it.
					var synchronizationContext = SynchronizationContext.Current;
					this.reportService.CreateReportAsync(state.CalculationResults, reportFolder, ProgressUtil.CreateProgress(this.myEventAggregator, string.Empty, TaskbarItemProgressState.Indeterminate))
						.ContinueWith(task =>
						{
							var result = task.Result;
							result.EnsureValid();
							this.ReportUrl = new Uri(result.ReportPath);
							this.telemetryService?.ProjItemTelemetryReporter?.ReportItem(TelemetryUtil.CreateReportData(state.InputModel.ProjectName, state.ModelConCreationData.CalculationType.ToString()));
							synchronizationContext.Post(_ => this.RaisePropertyChanged(nameof(this.ReportUrl)), null);
						})
						.ConfigureAwait(false);
					// ReportUrl is set and announced later by the continuation, not by this call.
					return;
				}

				string reportFile = Path.Combine(reportFolder, ReportUrlUtil.ReportFileName);
				// A URL from an earlier build is kept, and disk is checked only when no URL is set
				// yet.
				if (this.ReportUrl == null)
				{
					if (File.Exists(reportFile))
					{
						this.ReportUrl = new Uri(reportFile);
					}
				}

				this.RaisePropertyChanged(nameof(this.ReportUrl));
			}
		}
	}
}
