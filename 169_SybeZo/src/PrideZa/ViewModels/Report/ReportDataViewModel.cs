/*
 * Builds a report whenever a ReportRefreshEvent arrives while this view is shown. OnNavigatedTo
 * subscribes to the event, OnNavigatedFrom unsubscribes, and each event runs CreateReport on the
 * UI thread. CreateReport reads the store State and merges connection points and load combinations
 * into one sequence of items. It opens a ConnectionSrv for each item to produce a file and an
 * identifier entry, then gives the collected entries to a report assembler. Callbacks from the
 * connection service arrive through IProgressCallback and are passed on to ReportProgress.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.WsLib;
using PrideZa.Plugin.Interfaces;
using PrideZa.Store.States;
using Prism.Events;
using Prism.Regions;
using Redux;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyneLin.Common;
using SyneLin.MprlModel.StorageManager;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Mvvm;
using SyneLin.ConnectionService.Service;
using PrideZa.Plugin;
using SybeZo;

namespace PrideZa.ViewModels.Report
{
	public class ReportDataViewModel : ReduxViewModelBase<State>, IProgressCallback, INavigationAware
	{
		private readonly IEventAggregator eventAggregator;
		/// <summary>
		/// Token from the latest OnNavigatedTo; OnNavigatedFrom uses it to drop that subscription,
		/// so a view navigated away from stops building reports.
		/// </summary>
		private SubscriptionToken subscriptionToken;

		public Uri ReportUrl { get; private set; }

		private int MaxProgress { get; set; }

		private string ProgressMessage { get; set; }

		public ReportDataViewModel(IStore<State> store, IEventAggregator ea)
			: base(store, null)
		{
			this.eventAggregator = ea;
		}

		void IProgressCallback.ExceptionMessage(string function, string message)
		{
			ReportProgress(-1, message);
		}

		/// <summary>
		/// Returning true makes Prism reuse this instance for every navigation request to the view
		/// instead of creating a new one.
		/// </summary>
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			return true;
		}

		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
			eventAggregator.GetEvent<ReportRefreshEvent>().Unsubscribe(subscriptionToken);
		}

		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			// The handler runs on the UI thread, where the MessageBox in CreateReport's catch can
			// be shown.
			subscriptionToken = eventAggregator.GetEvent<ReportRefreshEvent>().Subscribe((ReportRefreshPayload e) =>
				CreateReport(e.ForceRefresh), ThreadOption.UIThread);
		}

		void IProgressCallback.ProgressMessage(double percent, string message)
		{
		}

		void IProgressCallback.IterationMessage(double percent, string message, string iteration)
		{
			int num;
			// A non-numeric iteration string becomes -1, the same value ExceptionMessage sends;
			// for example "4" reports 4 but "n/a" reports -1.
			if (!int.TryParse(iteration, out num))
			{
				num = -1;
			}
			ReportProgress(num, message);
		}

		/// <summary>
		/// Any exception, even one thrown for a single item inside the loop, ends the whole run and
		/// is only shown in a MessageBox; the assembler steps after the loop are then skipped.
		/// </summary>
		private void CreateReport(bool forceRefresh = false)
		{
			State state = PluginTable.NavigateRegistry(base.store);
			try
			{
				string text = ClientEditor.NavigateRegistry(ConfigProvider.NavigateRegistry(SelectionDictionary.NavigateRegistry(OutlineManager.NavigateRegistry(state))), PcitureAttribute.NavigateRegistry(9103));
				// The extra steps on the text path run only for a forced refresh.
				if (forceRefresh)
				{
					ToolboxAttribute.NavigateRegistry(text);
					DiskSet.NavigateRegistry(0);
					DirectoryInfo directoryInfo = NetworkDictionary.NavigateRegistry(text);
					DiskSet.NavigateRegistry(0);
					PaneLoader.NavigateRegistry(text);
				}
				string modelDirectory = Menu.NavigateRegistry(SelectionDictionary.NavigateRegistry(OutlineManager.NavigateRegistry(state)));
				IContainer<IConnectionPoint> container = PluginOptions.NavigateRegistry(state).GetContainer<IConnectionPoint>();
				// Connection points come first, tagged Connection, followed by load combinations,
				// tagged LoadCombination, so num follows this order.
				IEnumerable<Tuple<int, SelectedItemType>> items = container.Select((IConnectionPoint cp) => DriveResolver.NavigateRegistry(StoreFactory.NavigateRegistry(cp), SelectedItemType.Connection)).Concat(MemoryAttribute.NavigateRegistry(state).Select((NotContaineredItem lc) => DriveResolver.NavigateRegistry(TextFileDesigner.NavigateRegistry(lc), SelectedItemType.LoadCombination)));
				ReportSettings rp = OptionsDesigner.NavigateRegistry();
				DeviceManager.NavigateRegistry(rp, ReportType.Full);
				ConditionToken.NavigateRegistry(rp, FormulasType.On);
				StreamType.NavigateRegistry(rp, UnitType.SI);
				ReportSettings reportSettings = rp;
				ProjectData paneEditor = DockingPaneEditor.NavigateRegistry();
				ToolbarManager.NavigateRegistry(paneEditor, PcitureAttribute.NavigateRegistry(9116));
				MemoryOptions.NavigateRegistry(paneEditor, PcitureAttribute.NavigateRegistry(9123));
				ProjectData paneEditor2 = paneEditor;
				// Both checks must pass, a non-null AppTempDir and a zero result, before the
				// in-memory step runs and IsSelfHosted is set.
				if (ConnectionSrvSingleton.AppTempDir != null && Client.DisposeToolbox(ConnectionSrvSingleton.AppTempDir) == 0)
				{
					ReferenceScope.NavigateRegistry(ConfigProvider.NavigateRegistry(SelectionDictionary.NavigateRegistry(OutlineManager.NavigateRegistry(state))), GroupStack.NavigateRegistry(), StorageType.Memory, forceUpdateCache: false);
					ConnectionSrvSingleton.IsSelfHosted = true;
				}
				WsReportAssemblerData reportAssemblerData = DockingPaneStream.NavigateRegistry();
				ClientStream.NavigateRegistry(reportAssemblerData, CommandConverter.NavigateRegistry());
				ProcessInvoker.NavigateRegistry(reportAssemblerData, FormType.NavigateRegistry(reportSettings));
				WsReportAssemblerData reportData = reportAssemblerData;
				// num counts items from 0 and goes into each item's subfolder name; it is also
				// passed by reference at the identifier step, so the increment at the end of the
				// loop applies to whatever value that call leaves.
				int num = 0;
				using (IEnumerator<Tuple<int, SelectedItemType>> enumerator = ResourceScope.NavigateRegistry(items))
				{
					while (ResourceSerializer.NavigateRegistry(enumerator))
					{
						Tuple<int, SelectedItemType> cpId = enumerator.Current;
						string openModelPath = ClientEditor.NavigateRegistry(text, MenuStack.NavigateRegistry(PcitureAttribute.NavigateRegistry(9132), PcitureAttribute.NavigateRegistry(9145), num));
						DirectoryInfo directoryInfo2 = NetworkDictionary.NavigateRegistry(openModelPath);
						string bitmapFilename = ClientEditor.NavigateRegistry(openModelPath, PcitureAttribute.NavigateRegistry(9154));
						// Bit 16 of the item type picks the source: when it is clear (e.g. 0) the
						// file is found through the container under modelDirectory, and when it is
						// set (e.g. 16) the Path of the first load combination with that id is
						// used, or null if none matches.
						string modelFilePath = (((int)cpId.Item2 & 16) == 0) ? ClientEditor.NavigateRegistry(modelDirectory, DatabaseManager.NavigateRegistry(FileSettings.NavigateRegistry(container, cpId.Item1))) : MemoryAttribute.NavigateRegistry(state).FirstOrDefault((NotContaineredItem lc) => TextFileDesigner.NavigateRegistry(lc) == cpId.Item1)?.Path;
						ConnectionSrv connectionSrv = TextFileHelper.NavigateRegistry(this);
						try
						{
							SolutionContext.NavigateRegistry(connectionSrv, modelFilePath, 0);
							string filename = AspectFactory.NavigateRegistry(connectionSrv, reportSettings, paneEditor2);
							Deployment.NavigateRegistry(bitmapFilename, filename);
							List<DocumentIdentifierData> scriptIds = PageEditor.NavigateRegistry(reportData);
							DocumentIdentifierData documentIdentifierData = DialogLayout.NavigateRegistry();
							Database.NavigateRegistry(documentIdentifierData, IconContext.NavigateRegistry(ref num));
							GroupStream.NavigateRegistry(documentIdentifierData, updateCache: false);
							ActionInvoker.NavigateRegistry(documentIdentifierData, bitmapFilename);
							LineScope.NavigateRegistry(scriptIds, documentIdentifierData);
						}
						finally
						{
							// Released in finally, so the service is freed even when a step for
							// this item throws.
							if (connectionSrv != null)
							{
								MenuFactory.NavigateRegistry(connectionSrv);
							}
						}
						num++;
					}
				}
				WsReportAssembler reporter = ConditionEditor.NavigateRegistry();
				GuidParam guidParam = ResourceEditor.NavigateRegistry();
				StubScope.NavigateRegistry(guidParam, Guid.Empty);
				// After all items are processed, the assembler combines the entries collected in
				// reportData with the text path, and the result is passed back to this view model.
				DocumentIdentifierData bot = AssemblyInfo.NavigateRegistry(reporter, guidParam, reportData, text, AspectEditor.NavigateRegistry(FunctionQueue.NavigateRegistry()));
				ToolboxStream.NavigateRegistry(this, StubList.NavigateRegistry(CommandCollection.NavigateRegistry(bot)));
				GroupEventArgs.NavigateRegistry(this, PcitureAttribute.NavigateRegistry(9177));
			}
			catch (Exception ex)
			{
				System.Windows.MessageBox.Show(ex.Message);
			}
		}

		private void ReportProgress(int progress, object userState = null)
		{
		}
	}
}
