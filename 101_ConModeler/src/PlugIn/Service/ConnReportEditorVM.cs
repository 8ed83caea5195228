/*
 * View model for the connection report editor. It builds the ribbon, hosts the report setup
 * control and runs the DXF drawing export. GetRibbonControls also does the event wiring:
 * OnDataChange subscribes once to each main view model's event aggregator, and the connections'
 * OnChangedActualItem handler is moved to the latest main view model. Both handlers only enable
 * the refresh button. Dispose removes both subscriptions, and the subscription list is left null
 * afterwards.
 */
using CI.WindowsPresentation;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Commands;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.LibraryDxf;
using SyneLin.WsBase.ReportPlugIn;
using SyneLin.WsBase.ReportPugIn;
using SyneLin.WsBase;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using ConModeler.Data;
using Unity;
using GALVENO.UI.Common;
using PrideZa.Diagnostics;

namespace ConModeler.PlugIn.Service
{
	public class ConnReportEditorVM : ReportEditorVM
	{
		/// <summary>
		/// One static logger serves all instances under a fixed category name.
		/// </summary>
		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.gui.reporteditorvm");

		/// <summary>
		/// The main view model whose Connections event is currently hooked, kept so that the
		/// handler can be detached later.
		/// </summary>
		ConEditorVM lastContext;
		Control myMainView;
		// Evanty, które muszą być odsubskrybowane w funkcji Dispose
		List<IEventAggregator> mySubscriptions = new List<IEventAggregator>();
		/// <summary>
		/// A single long-lived host. CreateReportSetupControl swaps its Content, and GetDataControl
		/// returns it.
		/// </summary>
		ContentControl dataView = new ContentControl();

		public ConnReportEditorVM(IUnityContainer container, IPlugIn owner): base(container, owner)
		{
		}

		public override IEnumerable<Control> GetRibbonControls()
		{
			var controlsRibbon = new List<Control>();

			// add project items group
			controlsRibbon.Add(new ProjectItemsGroup());

			// add DXF export item group
			controlsRibbon.Add(GetReportRibbonGroup(this));

			// report panel
			controlsRibbon.Add(new ReportTypeGroup() { DataContext = this });

			// Without a ConPlugIn provider, only the three base groups come back and no events are
			// hooked.
			var plugIn = myListProviders.FirstOrDefault(p => p.Provider is ConPlugIn);

			if (plugIn != null)
			{
				// The report switch group is left out when BrandHelper.IsNoProject is true for the
				// current brand.
				if (!BrandHelper.IsNoProject(WsApp.Brand))
				{
					var repSwitch = new ReportSwitchGroup
					{
						DataContext = ((plugIn.Provider as ConPlugIn).MainVM)
					};
					controlsRibbon.Add(repSwitch);
				}

				// The Contains check stops a second OnDataChange subscription on the same
				// aggregator when the ribbon is rebuilt.
				if (!mySubscriptions.Contains((plugIn.Provider as ConPlugIn).MainVM.EventAggregator))
				{
					IEventAggregator eventAggregator = (plugIn.Provider as ConPlugIn).MainVM.EventAggregator;
					mySubscriptions.Add(eventAggregator);
					eventAggregator.GetEvent<DataChangedEvent>().Subscribe(OnDataChange);
				}

				// The handler is detached from the previous context before it is attached to the
				// new one. Even when both are the same view model, exactly one handler remains.
				if (lastContext != null)
					lastContext.Connections.OnChangedActualItem -= Connections_OnChangedActualItem;

				lastContext = (plugIn.Provider as ConPlugIn).MainVM;
				lastContext.Connections.OnChangedActualItem += Connections_OnChangedActualItem;
			}
			return controlsRibbon;
		}

		private static Control GetReportRibbonGroup(object dataContext)
		{
			var group = new ReportRibbon { DataContext = dataContext };
			
			// The button is parsed from XAML at run time. Resource texts are HTML-encoded so that
			// quotes or ampersands cannot break the attributes, and doubled braces give a literal
			// Binding. CommandParameter 'ToDxf' reaches the DXF branch of OnAction.
			var button = (Control)XamlReader.Parse(
				$@"
<telerik:RadRibbonButton
	xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'
	xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'
	xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation'
	Text='{System.Web.HttpUtility.HtmlEncode(Resource.ExportToDxf)}'
	telerik:ScreenTip.Title='{System.Web.HttpUtility.HtmlEncode(Resource.ExportToDxf)}'
	telerik:ScreenTip.Description='{System.Web.HttpUtility.HtmlEncode(Resource.ExportToDxfTT)}'
	Command='{{Binding ActionCommand}}' CommandParameter='ToDxf'
	Size='Large'
	SmallImage='/CI.MainAppResources;component/Images/16/DxfExport.png'
	LargeImage='/CI.MainAppResources;component/Images/32/DxfExport.png' />"
			);
			
			group.AddControl(button);
			return group;
		}

		private void CreateReportSetupControl()
		{
			// Only the first provider is asked. Its callback disposes the old content if it is
			// IDisposable, installs the new control and connects report navigation to it.
			if (myListProviders.Any())
				myListProviders.First().Provider.GetReportSetupControl(myTypeReport, (ctrl) =>
				{
					if (dataView.Content != null && dataView.Content is IDisposable)
						(dataView.Content as IDisposable).Dispose();
					dataView.Content = ctrl;
					if (ctrl is IReportSetupControl)
						(ctrl as IReportSetupControl).ConnectNavigationService(ReportNavigation);
				});
		}

		public override void RefreshReports()
		{
			CreateReportSetupControl();
		}
		public override Control GetMainControl()
		{
			// While disabled, a new empty UserControl is returned on each call. Once enabled, the
			// base control is created once and cached.
			if (!IsEnabled)
				return new UserControl();
			if (myMainView == null)
			{
				myMainView = base.GetMainControl();
			}
			return myMainView;
		}
		public override Control GetDataControl()
		{		
			// Each call rebuilds the setup control before returning the shared host.
			CreateReportSetupControl();
			return dataView;
		}

		protected override void OnAction( string arg )
		{
			try
			{
				// Arguments other than "ToDxf" go to the base class. Any exception is logged and
				// not rethrown.
				ideaLogger.LogInformation($"Action, arg = '{arg}'.");
				if (arg == "ToDxf")
				{
					var plugIn = myListProviders.FirstOrDefault(p => p.Provider is ConPlugIn);
					if (plugIn != null)
					{
						var instanceOveride = new Unity.Resolution.ParameterOverride("instance", "MainCon");
						// The report DAL is resolved as instance "MainCon", and the using block
						// disposes it once the export call returns.
						using (var itDxf = ((plugIn.Provider as ConPlugIn).PluginContainer).Resolve<WsDalReport<IWsReport, ConReportData >>(instanceOveride))
						{
							var dataContract = (plugIn.Provider as ConPlugIn).MainVM.Data;

							var setupCu = new DxfExportSetupUICommandArg(Resource.Drawing);
							var cmdExportSetup = new DxfExportSetupUICommand();
							cmdExportSetup.Execute(setupCu);

							// Any status other than OK ends the action without exporting. The
							// connection data and the chosen setup are sent binary-serialized.
							if (setupCu.Status == SyneLin.WsCommon.ExecutionState.OK)
							{
								itDxf.InvokeAction(
									"ExportBomDrawingsToDxf",
									DataSerializer<ConDataContract>.WriteBIN(dataContract),
									setupCu.DxfFileName,
									DataSerializer<DxfOutputSetupData>.WriteBIN(setupCu.Setup));

							}
						}
					}
				}
				else
					base.OnAction(arg);
			}
			catch (Exception e)
			{
				ideaLogger.LogError($"OnAction failed", e);
			}
		}

		void Connections_OnChangedActualItem(ConnDataVM arg1, ConnDataVM arg2)
		{
			// A change of active connection matters only when the report covers one connection, so
			// only then is refresh enabled.
			if (lastContext != null && lastContext.Wrapper.ReportSetup.ReportRange == ReportSetupData.eReportRange.OneConnection)
				SetEnableRefreshButton(true);
		}

		void OnDataChange(DataChangedEventArg arg)
		{
			// Only a change record for the Connection data type enables refresh.
			var rec = arg.ContainsRec(DataType.Connection.ToString());
			if (!rec.IsEmpty)
				SetEnableRefreshButton(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (IEventAggregator @eventagg in mySubscriptions)
				{
					(eventagg as EventAggregator).GetEvent<DataChangedEvent>().Unsubscribe(OnDataChange);
				}

				// Because the list is now null, GetRibbonControls must not run after disposal.
				mySubscriptions = null;

				if (lastContext != null)
				{
					lastContext.Connections.OnChangedActualItem -= Connections_OnChangedActualItem;
					lastContext = null;
				}
			}

			base.Dispose(disposing);
		}
	}
}
