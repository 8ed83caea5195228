/*
 * Keeps two report view models and exposes the Url of the one picked by the setup's report type.
 * Totals picks the one-page report and any other type picks the detail report. Reading Url starts
 * background generation under the progress service when that report is not yet generated, then
 * raises the Url change again on the dispatcher. The flag bChangedReportData records that data,
 * settings or check results changed since the last refresh; while it is set, only the refresh
 * action is enabled. The handlers subscribed in the constructor are removed in OnDispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DRDModeler.Properties;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign.Common;
using SyneLin.DRDesign.Common.Plugin;
using SyneLin.DRDesign.Drd;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase.ReportPugIn;
using PrideZa.Dispatcher;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	public class TaskReportVM : VMControllerChild<DRDEditorVM, ReportStatusWr, IDRDEditorDAL>
	{
		private ContentControl myReportControl;
		/// <summary>
		/// Set by data, settings and check-result changes; cleared after a generation completes or
		/// after both reports are refreshed.
		/// </summary>
		private bool bChangedReportData;

		public DalReportVM<ReportSetupData>	ReportOnePage { get; set; }
		public DalReportVM<ReportSetupData> ReportDetail { get; set; }

		private ContentControl myDataControl;

		public TaskReportVM(DRDEditorVM owner)
			: base(owner)
		{
			owner.CheckResultsChanged += OnCheckResultsChanged;
			
			ReportOnePage = Container.Resolve<DalReportVM<ReportSetupData>>();
			ReportOnePage.ReportName = "ONE_PAGE_REPORT";
			ReportOnePage.PropertyChanged += Report_PropertyChanged;
			ReportDetail = Container.Resolve<DalReportVM<ReportSetupData>>();
			ReportDetail.ReportName = "DETAIL_REPORT";
			ReportDetail.PropertyChanged += Report_PropertyChanged;
		}

	

		protected override ReportStatusWr CreateSetup(IUnityContainer unityContainer, IUrService urService)
		{
			
			var setup = new ReportStatusWr();

			urService.Register(setup);

			setup.OnChanged += Setup_OnChanged;
			setup.TypeReport = TypeReport.General;

			return setup;
		}
	
		void Report_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Passes a report's Url change on as this view model's Url change only when the new
			// Url is non-null.
			if (e.PropertyName == nameof(Url) && (((DalReportVM<ReportSetupData>)sender).Url != null))
			{
				OnPropertyChanged(nameof(Url));
			}
		}

		public Uri Url
		{
			get
			{
				DalReportVM<ReportSetupData> rep = null;

				// Totals selects the one-page report; every other type, General included, selects
				// the detail report.
				if (ReportsSetup.TypeReport == TypeReport.Totals)
					rep = ReportOnePage;
				else
					rep = ReportDetail;

				if (rep.IsGenerated)
					return rep.Url;

				var message = string.Format(CultureInfo.CurrentCulture, "REPORT_PROGRESS_MESSAGE {0}", myOwner.UnitViewModel.Model.Project.Name);
				// This getter returns the Url the report holds right away, and the generated
				// result reaches the bindings through the later Url notification.
				myOwner.ProgressService.Run(Dispatcher.CurrentDispatcher, message, false, (disp, act) =>
				{
					new Task(() =>
					{
						// The completion callback clears the stale flag and requeries the
						// commands, so the view actions become enabled again.
						rep.Generate(myOwner.UnitViewModel.UnitSettings.ReportSetup, id =>
						{
							bChangedReportData = false;
							ActionCommand.RaiseCanExecuteChanged();
						});

						// act and the Url notification run on the dispatcher captured when the
						// getter ran, after Generate returns.
						disp.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
						{
							act();
							OnPropertyChanged(nameof(Url));
						}));
					}).Start();
				});

				return rep.Url;
			}
		}
		private void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
		{
		}

		public override void Enter()
		{
			base.Enter();
			// When the host exists, its content is replaced by a fresh MainReportControl on every
			// entry.
			if (myReportControl != null)
				myReportControl.Content = new MainReportControl();
			OnPropertyChanged(nameof(Url));
		}

		public override void InitializeVM(bool bStart)
		{
			DalReportVM<ReportSetupData> rep = null;

			if (ReportsSetup.TypeReport == TypeReport.Totals)
				rep = ReportOnePage;
			else
				rep = ReportDetail;

			// Only a report that is already generated is refreshed here; an ungenerated one is
			// left for the Url getter to generate.
			if (rep.IsGenerated)
			{
				rep.Refresh(null);
				OnPropertyChanged(nameof(Url));
			}
		}

		public override void CleanVM()
		{
			if (myReportControl != null)
			{
				// The resource link is cleared before the content is disposed, and the reference
				// is dropped so GetMainControl builds a new host.
				MainReportControl.SetResource(myReportControl, null);

				if (myReportControl.Content is IDisposable disp)
					disp.Dispose();

				myReportControl = null;
			}
		}

		public override void OnDataChanged(DataChangedEventArg arg)
		{
			// A change to documents of this type reloads both reports at once; any other change
			// only marks them stale and leaves the reload to AC_REPORT_INPUT.
			var da = arg.DocumentsChanged("DOCUMENT_TYPE");
			if (da.IsChanged)
			{
				ReportOnePage.Refresh(null);
				ReportDetail.Refresh(null);
			}
			else
			{
				bChangedReportData = true;
				ActionCommand.RaiseCanExecuteChanged();
			}
		}

		protected override void OnUnitSetingsChanged(bool obj)
		{
			bChangedReportData = true;
			ActionCommand.RaiseCanExecuteChanged();
			base.OnUnitSetingsChanged(obj);
		}

		public override void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon)
		{
			base.AddRibbonControls(controls, typeRibbon);
			var gr = new RadReportRibbon();
			MainReportControl.SetResource(gr, this);
			FunctionHelper.RibbonGroupAdd(controls, gr);

			var gr2 = new ReportSwitchGroup();
			MainReportControl.SetResource(gr2, this);
			FunctionHelper.RibbonGroupAdd(controls, gr2);
		}

		public override Control GetDataControl()
		{
			if (myDataControl == null)
			{
				myDataControl = new ContentControl();
			}
			myOwner.UnitViewModel.UnitSettings.ShowDimensions = false;
			myOwner.UnitViewModel.UnitSettings.ShowLabels = false;
			// Dimensions and labels are hidden each time this is called; areas show only for the
			// General report type.
			myOwner.UnitViewModel.UnitSettings.ShowAreas = ReportsSetup.TypeReport == TypeReport.General;
			return myDataControl;
		}

		public override Control GetMainControl()
		{
			if (myReportControl == null)
			{
				myReportControl = new ContentControl();
				MainReportControl.SetResource(myReportControl, this);
			}
			myReportControl.Content = new MainReportControl();
			return myReportControl;
		}

		protected override void OnAction(string arg)
		{
			if (arg == "AC_TOGGLE_WORDWRAP")
			{
				if (myReportControl != null)
				{
					(myReportControl.Content as MainReportControl).WordWrapSwitch();
				}
			}
			else if (arg == "AC_UPDATE")
			{
				if (myReportControl != null)
				{
					(myReportControl.Content as MainReportControl).FormatSetup();
				}
			}
			else if (arg == "AC_REPORT_OUTPUT")
			{
				if (myReportControl != null)
				{
					(myReportControl.Content as MainReportControl).Print();
				}
			}
			else if (arg == "AC_REPORT_INPUT")
			{
				// The refreshes are chained: the detail report starts in the one-page report's
				// callback, and the flag clears only after both finish.
				ReportOnePage.Refresh(() =>
				{
					ReportDetail.Refresh(() =>
					{
						bChangedReportData = false;
						ActionCommand.RaiseCanExecuteChanged();
						OnPropertyChanged(nameof(Url));
					});
				});
			}
		}

		protected override bool CanAction(string arg)
		{
			// Word wrap, update and output are enabled only while the reports are current,
			// AC_REPORT_INPUT only while they are stale, and any other action is disabled.
			if (arg == "AC_TOGGLE_WORDWRAP" || arg == "AC_UPDATE" || arg == "AC_REPORT_OUTPUT")
				return !bChangedReportData;

			if (arg == "AC_REPORT_INPUT")
				return bChangedReportData;

			return false;
		}

		protected override void OnDispose()
		{
			myOwner.CheckResultsChanged -= OnCheckResultsChanged;
			ReportOnePage.PropertyChanged -= Report_PropertyChanged;
			ReportDetail.PropertyChanged -= Report_PropertyChanged;
		}

		void OnCheckResultsChanged(object sender, PropertyChangedEventArgs e)
		{
			bChangedReportData = true;
			ActionCommand.RaiseCanExecuteChanged();
		}
	}
}
