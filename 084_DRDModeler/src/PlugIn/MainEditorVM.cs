/*
 * Serves as the view model of the main editor. It keeps list view models over the wrapper's
 * project, code, material, cross-section, member-data and design collections, and picks ribbon,
 * main and data controls by the current task. Each design item is edited in the plug-in held by
 * DRDesignPlugIn. Making an item actual saves the previous item's data back through a lazily
 * created DAL, then loads the new item and regenerates its 3D scene. Shared flags
 * (bStopChangedActual, bStopPluginRefresh, myChangedDRDesignData and the first-idle flags)
 * suppress or defer this round trip during item creation, plug-in closing and start-up. OnIdle
 * finishes deferred work, and data-change handling decides which stored results must be deleted.
 */
using CI.Common;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.Controls;
using CI.EyeshotStarter;
using CI.SceneDrw2D;
using DRDModeler.Data;
using DRDModeler.DRDPlugIn;
using DRDModeler.View;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Unity;
using Unity.Resolution;

namespace DRDModeler.PlugIn
{
	public class MainEditorVM : VMController<MainDataContract, MainPresenterSetupWr>, IMainEditorVM, ICBaseMaterialVM, ICBaseViewModel, INotifyPropertyChanged
	{
		private IMainEditorDAL myService;
		DiViewModelList<ProjectDataVM> myPrj;

		DiViewModelList<MaterialVM> myMaterial;
		DiViewModelList<DRDMaterialVM> myMaterialDRD;

		DiViewModelList<CssVM> myCrossSection;

		DiViewModelList<MainDataVM> myDRDesigns;
		DiViewModelList<MemberDataVM> myMemberDataList;

		DiViewModelList<DRDMaterialDataVM> myDRDMaterialData;

		/// <summary>
		/// Holds the code setup; InitializeSetup attaches its first item to myDalLibCodeSetup, a
		/// DAL on its own library key separate from the one registered in the container.
		/// </summary>
		DiViewModelList<WsLibDataVM<WsLibData>> myCodeSetup;
		IDalLibModel myDalLibCodeSetup;

		ProjectSetupView myProjectStupView;

		/// <summary>
		/// Connection whose window handle is cleared once at construction and again after every
		/// command run through OnAction.
		/// </summary>
		ConnectionInfo mySFLibInstance;

		private Drawing2DControl myMaterialGraphDrawingControl;
		private Drawing2DControl myMaterialGraphDrawingControl2;
		/// <summary>
		/// Passed as a parameter to both material graph scene requests; it starts from the
		/// report-module resource flag, and changing it redraws the diagrams.
		/// </summary>
		private bool graphEthParameter;
		/// <summary>
		/// Set by UpdateData before saving and only cleared again on the next idle pass.
		/// </summary>
		private bool regenerateAfterSave;
		/// <summary>
		/// Re-entrancy guard for RefreshUI, so a refresh triggered during the owner's unit refresh
		/// does nothing.
		/// </summary>
		private bool refreshUIlock;
		private IPlugIn myDRDesignPlugIn;
		/// <summary>
		/// Marks that the design plug-in reported changed data; SaveDRDesignData reads the plug-in
		/// data back only while this is true.
		/// </summary>
		private bool myChangedDRDesignData;
		/// <summary>
		/// While true, the actual-item handler still saves the old item but skips reloading the
		/// plug-in; set around view creation and around adding a main data item.
		/// </summary>
		private bool bStopChangedActual;
		/// <summary>
		/// Set when the plug-in reports it was closed, so that the next data change skips the
		/// plug-in refresh once; OnDataChanged clears it afterwards.
		/// </summary>
		private bool bStopPluginRefresh;
		/// <summary>
		/// Set after the start-up wizard; every idle pass then calls FirstRunNewProject until it
		/// reports success.
		/// </summary>
		private bool setFirstOpenNewProject;
		private DRDModeler.DRDPlugIn.DRDDataManagerProviderDAL myDRDesignDAL;
		/// <summary>
		/// Main data plus plug-in data of a topology item created while the design list was empty;
		/// the next OnIdle consumes it and adds the item.
		/// </summary>
		private Tuple<DRDModeler.Data.MainData, DRDModeler.DRDPlugIn.DRDDataManagerData> myIdleAddItem;

		/// <summary>
		/// Starts true and is set on every data change; CloseData asks about closing the project
		/// while it is true.
		/// </summary>
		private bool bChangedBeforeUpdate = true;
		private bool bFirstOpenData = true;
		/// <summary>
		/// Set to false whenever a plug-in is assigned, so the next idle pass refreshes the plug-in
		/// with the actual design item once.
		/// </summary>
		private bool bFirstIdleAfterGonnectionPluginSet = true;
		/// <summary>
		/// True only until the first idle pass, which runs the start-up wizard and the
		/// license/result checks.
		/// </summary>
		private bool bFirsOnIdle = true;

		/// <summary>
		/// Registers this instance and a data-library DAL in the container, then builds every list
		/// view model from the wrapper collection with the matching ID. Actual-item handlers are
		/// hooked for member data and designs. Graph controls stay null until the properties create
		/// them.
		/// </summary>
		public MainEditorVM(IUnityContainer container, IPlugIn owner, IMainEditorDAL service) : base(container, owner)
		{
			myService = service;
			container.RegisterInstance<IMainEditorVM>(this);

			IDalLibModel myDalLib = new DalWsLib<IWsLib>(container.Resolve<IWsPipe>(), LibraryCollection.IdeaDataLibData);
			container.RegisterInstance<IDalLibModel>(LibraryCollection.IdeaDataLibData, myDalLib);

			myPrj = new DiViewModelList<ProjectDataVM>(Container, Wrapper.GetWrapperCollection(MainEditorWr.ID_MainEditor_ProjectSetup), null);
			myCodeSetup = new DiViewModelList<WsLibDataVM<WsLibData>>(Container, Wrapper.GetWrapperCollection(MainEditorWr.ID_DRD_MainEditor_Code), null);
			myDalLibCodeSetup = new DalWsLib<IWsLib>(container.Resolve<IWsPipe>(), LibraryCollection.CodeSetupSecond);

			myMaterial = new DiViewModelList<MaterialVM>(Container, Wrapper.GetWrapperCollection(MainEditorWr.ID_MainEditor_MaterialList), null);
			// Built over the same material wrapper collection as myMaterial, so both lists show
			// the same materials through different view model types.
			myMaterialDRD = new DiViewModelList<DRDMaterialVM>(Container, Wrapper.GetWrapperCollection(MainEditorWr.ID_MainEditor_MaterialList), null);
			myDRDMaterialData = new DiViewModelList<DRDMaterialDataVM>(Container, Wrapper.GetWrapperCollection(MainEditorWr.ID_MainEditor_DRD_DRD_MaterialData), null);

			myMemberDataList = new DiViewModelList<MemberDataVM>(Container, Wrapper.GetWrapperCollection(MainEditorWr.ID_DRD_MainEditor_MemberDataList), null);
			myMemberDataList.OnChangedActualItem += myMemberDataList_OnChangedActualItem;

			myCrossSection = new DiViewModelList<CssVM>(Container, Wrapper.GetWrapperCollection(MainEditorWr.ID_MainEditor_CrossSectionList), null);
			// Any update of the cross-section list runs OnDataChangedCrossSection after the list
			// has updated.
			myCrossSection.SetOnAfterUpdate(delegate
			  {
				  OnDataChangedCrossSection();
			  });
			// Newly added cross-section view models start collapsed.
			myCrossSection.OnAfterAddCallback(a1 =>
			{
				a1.IsExpanded = false;
			});

			mySFLibInstance = new ConnectionInfo(Resource.SelFrameXSectionLibConnection);
			mySFLibInstance.ClearWindowHandle();

			myDRDesigns = new DiViewModelList<MainDataVM>(Container, Wrapper.GetWrapperCollection(MainEditorWr.ID_MainEditor_DRDesignList), null);
			myDRDesigns.OnChangedActualItem += myDRDesign_OnChangedActualItem;

			// One command serves all ribbon actions; the string parameter selects the action in
			// OnAction and its enabled state in CanAction.
			ActionCommand = new DelegateCommand<string>(this.OnAction, this.CanAction);

			this.graphEthParameter = Resource.AvailableReportMainDetailModul;
			this.myMaterialGraphDrawingControl = null;
			this.myMaterialGraphDrawingControl2 = null;
		}

		public DelegateCommand<string> ActionCommand
		{
			get; private set;
		}

		public new MainEditorWr Wrapper { get { return (MainEditorWr)base.Wrapper; } }
		IMainEditorWr IMainEditorVM.Wrapper { get { return Wrapper; } }

		public DiViewModelList<CssVM> CrossSections { get { return myCrossSection; } }
		public DiViewModelList<MainDataVM> DRDesigns { get { return myDRDesigns; } }
		public DiViewModelList<MemberDataVM> MemberDataList { get { return myMemberDataList; } }

		/// <summary>
		/// Both getters expect the list to hold at least one item; First throws
		/// InvalidOperationException on an empty list.
		/// </summary>
		public WsLibDataVM<WsLibData> CodeSetup { get { return myCodeSetup.Items.First(); } }
		public ProjectDataVM ProjectSetup { get { return myPrj.Items.First(); } }

		/// <summary>
		/// Besides creating the wrapper, registers a multi-library DAL under the save-list key in
		/// the wrapper's own container, where wrapper code can resolve it.
		/// </summary>
		protected override IWrController<MainDataContract> CreateDataWrapper(IUnityContainer container, IUrService ur)
		{
			MainEditorWr result = new MainEditorWr(ur);
			DalWsLibMulti<IWsLib> myDalMulti = new DalWsLibMulti<IWsLib>(Container.Resolve<IWsPipe>(), LibraryCollection.IdeaSaveList);
			result.Container.RegisterInstance<IDalWsLibMulti>(LibraryCollection.IdeaSaveList, myDalMulti);

			return result;
		}

		/// <summary>
		/// Turns one change notification into actions. Each watched collection can request a
		/// plug-in refresh, deletion of all results or of the actual item's results, and a material
		/// diagram redraw. Deleting all results wins over deleting actual results, and
		/// per-member-data deletion runs only when all results are not deleted. Example: a removed
		/// material sets bDeleteAllResults, so an updated member data record in the same
		/// notification does not also trigger DeleteResultsAfterMemberDataChanged.
		/// </summary>
		protected override void OnDataChanged(DataChangedEventArg arg)
		{
			bool bRefreshPlugin = false;
			this.bChangedBeforeUpdate = true;

			bool bDeleteAllResults = false;
			bool bDeleteActualResults = false;
			bool bRedrawMaterial = false;

			// Cross-section changes refresh project properties; a removal invalidates results of
			// every design, an update only those of the actual design.
			SyneLin.Common.DataChangedEventArg.Rec recCss = arg[MainEditorWr.ID_MainEditor_CrossSectionList];
			if (!recCss.IsReferenceEmpty)
			{
				myPrj.Items.First().RefreshProperties();
				bRefreshPlugin = true;
				if (recCss.RemovedReferences != null && recCss.RemovedReferences.Count > 0)
					bDeleteAllResults = true;
				else if (recCss.UpdatedReferences != null && recCss.UpdatedReferences.Count > 0)
					bDeleteActualResults = true;
			}

			// Material changes also push removed materials into cross-sections and refresh the
			// material-data items that referenced a removed material ID.
			SyneLin.Common.DataChangedEventArg.Rec recMat = arg[MainEditorWr.ID_MainEditor_MaterialList];
			if (!recMat.IsReferenceEmpty)
			{
				myPrj.Items.First().RefreshProperties();
				UpdateCssComponent(recMat);
				if (recMat.RemovedReferences != null)
				{
					foreach (int item in recMat.RemovedReferences)
					{
						var newData = myDRDMaterialData.Items.FirstOrDefault(m => m.MaterialIds != null && m.MaterialIds.Contains(item));
						if (newData != null)
							newData.Refresh();
					}
				}

				bRefreshPlugin = true;
				// Clearing the stop flag here makes a material change always refresh the plug-in,
				// even right after the plug-in reported being closed.
				this.bStopPluginRefresh = false;

				if (recMat.RemovedReferences != null && recMat.RemovedReferences.Count > 0)
					bDeleteAllResults = true;
				else if (recMat.UpdatedReferences != null && recMat.UpdatedReferences.Count > 0)
					bDeleteActualResults = true;

				if (Setup.MainElement == DRDModeler.Data.TaskID.Materials)
					bRedrawMaterial = true;
			}

			// Updated and removed member-data IDs are both collected; results of every design that
			// uses one of these IDs are deleted further down.
			List<int> delItemsNeeded = null;
			SyneLin.Common.DataChangedEventArg.Rec recDrdMemberDataList = arg[MainEditorWr.ID_DRD_MainEditor_MemberDataList];
			if (!recDrdMemberDataList.IsReferenceEmpty)
			{
				bRefreshPlugin = true;
				this.bStopPluginRefresh = false;

				delItemsNeeded = new List<int>();
				if (recDrdMemberDataList.UpdatedReferences != null)
					delItemsNeeded.AddRange(recDrdMemberDataList.UpdatedReferences);

				if (recDrdMemberDataList.RemovedReferences != null)
					delItemsNeeded.AddRange(recDrdMemberDataList.RemovedReferences);
			}

			SyneLin.Common.DataChangedEventArg.Rec recCode = arg[MainEditorWr.ID_DRD_MainEditor_Code];
			// This branch tests only that the removed list exists, not its count, and then
			// invalidates results of all designs.
			if (recCode.RemovedReferences != null)
			{
				myCodeSetup.Items.First().RefreshProperties();
				bRefreshPlugin = true;
				bDeleteAllResults = true;
			}

			SyneLin.Common.DataChangedEventArg.Rec recDrdMaterialData = arg[MainEditorWr.ID_MainEditor_DRD_DRD_MaterialData];
			if (!recDrdMaterialData.IsReferenceEmpty)
			{
				bRefreshPlugin = true;
				this.bStopPluginRefresh = false;

				if (recDrdMaterialData.RemovedReferences != null && recDrdMaterialData.RemovedReferences.Count > 0)
					bDeleteAllResults = true;
				else if (recDrdMaterialData.UpdatedReferences != null)
				{
					if (recDrdMaterialData.UpdatedReferences.Count > 0)
						bDeleteActualResults = true;
				}

				if (Setup.MainElement == DRDModeler.Data.TaskID.Materials)
					bRedrawMaterial = true;
			}

			SyneLin.Common.DataChangedEventArg.Rec recDrdList = arg[MainEditorWr.ID_MainEditor_DRDesignList];
			if (!recDrdList.IsReferenceEmpty)
				bRefreshPlugin = true;

			// Data changes can alter which commands are allowed, such as CalculateAll, which
			// depends on HasResults.
			ActionCommand.RaiseCanExecuteChanged();

			// Cross-section, code and design-list changes do not clear bStopPluginRefresh, so
			// after a plug-in close they skip this refresh once; the flag is cleared either way.
			if (bRefreshPlugin)
			{
				if (!this.bStopPluginRefresh)
				{
					MainDataVM actual = myDRDesigns.ActualItem();
					if (actual != null)
						DRDesignPlugInRefresh(actual.DRDesignWr, false);
				}
				this.bStopPluginRefresh = false;
			}

			if (bDeleteAllResults)
			{
				DeleteResultsAllItems();
			}
			else if (bDeleteActualResults)
			{
				// The list holds only the actual item's ID, or is null when no item is actual.
				List<Guid> actualItems;
				if (myDRDesigns.ActualItem() != null)
				{
					actualItems = new List<Guid>();
					actualItems.Add(myDRDesigns.ActualItem().DRDesignWr.UniqueId);
				}
				else
				{
					actualItems = null;
				}
				myService.DeleteResults(actualItems, null);
			}

			if (!bDeleteAllResults && delItemsNeeded != null && delItemsNeeded.Count > 0)
			{
				foreach (int memberDataId in delItemsNeeded)
					DeleteResultsAfterMemberDataChanged(memberDataId);
			}

			if (bRedrawMaterial)
				RedrawMaterialDiagram();

			// A removal in the design collection makes the owning controller rebuild its task
			// list.
			SyneLin.Common.DataChangedEventArg.Rec recDrd = arg[MainEditorWr.ID_SM_DRDModeler_DRD];
			if (recDrd.RemovedReferences != null)
			{
				PlugInControllerBase controller = Owner as PlugInControllerBase;
				if (controller != null)
					controller.RefreshTasks();
			}
		}

		/// <summary>
		/// Runs the not-opened check on every design, then asks the service to delete all results.
		/// When the plug-in is loaded, the view models are reset to no results, utilization 0 and
		/// reserve 1. With no designs nothing is done.
		/// </summary>
		private void DeleteResultsAllItems()
		{
			List<Guid> drds = myDRDesigns.Items.Select(c => c.DRDesignWr.UniqueId).ToList();
			if (drds != null && drds.Count > 0)
			{
				this.CheckNotOpenedDetail(drds);
				myService.DeleteResults(null, null);
				if (((DRDModeler.DRDPlugIn.DRDPlugIn)DRDesignPlugIn).IsLoaded)
				{
					foreach (var dr in myDRDesigns.Items)
					{
						dr.HasResults = false;
						dr.ResultsInvalid = true;
						dr.Utilization = 0d;
						dr.Reserve = 1d;
					}
				}
			}
		}

		/// <summary>
		/// Marks every design that uses the given member data as having no results, then clears
		/// results only for those designs. Nothing happens when no design uses that ID.
		/// </summary>
		public void DeleteResultsAfterMemberDataChanged(int memberDataId)
		{
			var deleteItems = new List<Guid>();
			foreach (var dr in myDRDesigns.Items)
				if (dr.MemberDataID == memberDataId)
				{
					deleteItems.Add(dr.DRDesignWr.UniqueId);
					dr.HasResults = false;
				}

			if (deleteItems.Count > 0)
			{
				CheckNotOpenedDetail(deleteItems);
				ActualDRDesignDeleteResult(deleteItems);
			}
		}

		/// <summary>
		/// For designs that the service reports as not opened in the active project, each one is
		/// made actual in turn while the plug-in is active. Each switch goes through
		/// myDRDesign_OnChangedActualItem, which saves and reloads the plug-in. The previous actual
		/// item is restored and the plug-in deactivated afterwards. Nothing happens when the
		/// plug-in is not loaded.
		/// </summary>
		private void CheckNotOpenedDetail(List<Guid> delList)
		{
			List<Guid> notOpened = this.GetNotOpenItems(delList);

			if (notOpened != null)
				if (notOpened.Count > 0)
				{
					var drdPlugIn = (DRDModeler.DRDPlugIn.DRDPlugIn)DRDesignPlugIn;
					if (drdPlugIn.IsLoaded)
					{
						drdPlugIn.IsActive(true);
						var actual = this.myDRDesigns.ActualItem();
						foreach (Guid id in notOpened)
						{
							var toOpen = this.myDRDesigns.Items.FirstOrDefault(v => v.DRDesignWr.UniqueId == id);
							if (toOpen != null)
							{
								this.myDRDesigns.SetActualItem(toOpen);
							}
						}
						this.myDRDesigns.SetActualItem(actual);
						drdPlugIn.IsActive(false);
					}
				}
		}

		/// <summary>
		/// The result is captured from the service callback; if that callback has not run by the
		/// time the method returns, null is returned and CheckNotOpenedDetail does nothing.
		/// </summary>
		private List<Guid> GetNotOpenItems(List<Guid> checkedItems)
		{
			List<Guid> notOpened = null;
			this.myService.GetIdsFromActiveProject(checkedItems, (result) =>
			{
				notOpened = result;
			});
			return notOpened;
		}

		/// <summary>
		/// For each removed material ID, the material behind it (when it is MaterialData) is
		/// applied to every cross-section, and only the cross-sections that report a change are
		/// updated and refreshed.
		/// </summary>
		private void UpdateCssComponent(SyneLin.Common.DataChangedEventArg.Rec matData)
		{
			if (matData.RemovedReferences != null)
				foreach (int id in matData.RemovedReferences)
				{
					MaterialData m = null;
					m = Wrapper.Materials.GetIdeaMaterialData(id).Behavior as MaterialData;
					if (m != null)
						foreach (var iwCss in myCrossSection.ReadOnlyAccess)
						{
							var css = iwCss.Behavior.Data;

							if (css.UpdateMaterialCrossSection(id, m.Mprl))
							{
								iwCss.Behavior.Update(css);
								iwCss.Behavior.RefreshProperties();
							}
						}
				}
		}

		/// <summary>
		/// Enum.Parse is case-sensitive here and throws for a string that is not a TaskID name. The
		/// Materials task is enabled only when the project has material data; other tasks use the
		/// base rule.
		/// </summary>
		public override bool CanEnableTask(string task)
		{
			DRDModeler.Data.TaskID item = (DRDModeler.Data.TaskID)Enum.Parse(typeof(DRDModeler.Data.TaskID), task, false);
			if (item == DRDModeler.Data.TaskID.Materials)
			{
				return this.Wrapper.DRDProjectSetup.MaterialData.Count > 0;
			}
			return this.CanEnable(task);
		}

		/// <summary>
		/// The setup wrapper is registered with the undo service and subscribed to an empty change
		/// handler.
		/// </summary>
		protected override MainPresenterSetupWr CreateSetupWrapper(IUnityContainer container, IUrService ur)
		{
			MainPresenterSetupWr result = new MainPresenterSetupWr();
			DRDPresenterSetup.SetupURC(ur, result);
			result.Changed += DrawingSetup_OnChanged;
			return result;
		}

		private void DrawingSetup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
		{
		}

		#region Command, VM

		/// <summary>
		/// The design task gets the new-design and calculate-all groups; the cross-section and
		/// material tasks share the apply/cancel group; other tasks get no ribbon controls.
		/// </summary>
		public override IEnumerable<Control> GetRibbonControls()
		{
			List<Control> result = new List<Control>();
			if (Setup.MainElement == DRDModeler.Data.TaskID.DRDesign)
			{
				var cssImported = new NewDRDesignMemberGroupBox();
				cssImported.SetVM(this);
				result.Add(cssImported);

				var cssCalculations = new CalculationAllGroup();
				cssCalculations.SetVM(this);
				result.Add(cssCalculations);
			}

			if ((Setup.MainElement == DRDModeler.Data.TaskID.CrossSections) || (Setup.MainElement == DRDModeler.Data.TaskID.Materials))
			{
				var ribbonControl = new CrossSectionGroupApplyCancel();
				ribbonControl.SetVM(this);
				result.Add(ribbonControl);
			}

			return result;
		}

		/// <summary>
		/// For cross-sections the scene is built from the actual cross-section's ID and the project
		/// setup; every other task asks for the design scene of Setup.MainElementIdDRD.
		/// </summary>
		protected override void SceneProvider(Action<Scene2D> callback)
		{
			if (Setup.MainElement == DRDModeler.Data.TaskID.CrossSections)
			{
				int cssId = myCrossSection.ActualItemId();
				myService.SceneProviderAsync(Wrapper.DRDProjectSetup, cssId, Scene2DSettings.Default, callback);
				return;
			}
			myService.DRDSceneProviderAsync(Setup.MainElementIdDRD, (sc) => { callback(sc); });
		}

		/// <summary>
		/// Tasks without their own view fall back to the inherited drawing control; the as-cast
		/// yields null if that control is not a Drawing2DControl.
		/// </summary>
		public override Control GetMainControl()
		{
			switch (Setup.MainElement)
			{
				case DRDModeler.Data.TaskID.ProjectSetup:
					return GetProjectDataControl();
				case DRDModeler.Data.TaskID.Materials:
					return GetMaterialControl();
				case DRDModeler.Data.TaskID.DRDesign:
					return GetMainDRDControl();
				case DRDModeler.Data.TaskID.DRDesign3D:
					return Control3D;
				default:
					return DrawingControl as Drawing2DControl;
			}
		}

		/// <summary>
		/// Only the cross-section task has a data panel; all other tasks return null.
		/// </summary>
		public override Control GetDataControl()
		{
			switch (Setup.MainElement)
			{
				case DRDModeler.Data.TaskID.ProjectSetup:
					return null;
				case DRDModeler.Data.TaskID.CrossSections:
					return GetCssControl();
				case DRDModeler.Data.TaskID.Materials:
					return null;
				default:
					return null;
			}
		}

		public override Control GetDetailControl()
		{
			return null;
		}

		/// <summary>
		/// Regeneration only recalculates cross-sections, and only in the cross-section task.
		/// </summary>
		protected override void OnSceneRegenerate()
		{
			if (Setup.MainElement == DRDModeler.Data.TaskID.CrossSections)
			{
				CrossSectionRecalculate();
			}
		}

		private Control GetCssControl()
		{
			return GetClientDataControlBaseMaterial();
		}

		/// <summary>
		/// The project setup view is created once and kept; each later request refreshes it before
		/// returning it.
		/// </summary>
		private Control GetProjectDataControl()
		{
			if (myProjectStupView == null)
			{
				myProjectStupView = new ProjectSetupView(this);
			}
			else
				myProjectStupView.RefreshUI();
			return myProjectStupView;
		}

		/// <summary>
		/// The flag is set while the view is built, so an actual-item change raised during
		/// construction saves data but does not reload the plug-in.
		/// </summary>
		private Control GetMainDRDControl()
		{
			this.bStopChangedActual = true;
			var control = new MainDRDesignView(this);
			this.bStopChangedActual = false;
			return control;
		}

		private Control GetMaterialControl()
		{
			return new MaterialListView(this);
		}

		/// <summary>
		/// Both graph controls are created on first access and draw right away. The field is
		/// assigned before RedrawMaterialDiagram runs; that call reads this property again and gets
		/// the new control instead of recursing. It then reads MaterialGraphDrawingControl2, which
		/// creates the second control and redraws once more, so the first access creates both.
		/// </summary>
		public Drawing2DControl MaterialGraphDrawingControl
		{
			get
			{
				if (myMaterialGraphDrawingControl == null)
				{
					myMaterialGraphDrawingControl = new Drawing2DControl();
					myMaterialGraphDrawingControl.Main2DControl.StatusCoordShape = WpfPresenterScene2D.StatusCoordShape.NotCoordinatesOperation;
					myMaterialGraphDrawingControl.Main2DControl.SetContextMenu(SceneControl2D.ToolbarAction.MoveCommand);
					RedrawMaterialDiagram();
				}
				return myMaterialGraphDrawingControl;
			}
		}

		public Drawing2DControl MaterialGraphDrawingControl2
		{
			get
			{
				if (myMaterialGraphDrawingControl2 == null)
				{
					myMaterialGraphDrawingControl2 = new Drawing2DControl();
					myMaterialGraphDrawingControl2.Main2DControl.StatusCoordShape = WpfPresenterScene2D.StatusCoordShape.NotCoordinatesOperation;
					myMaterialGraphDrawingControl2.Main2DControl.SetContextMenu(SceneControl2D.ToolbarAction.MoveCommand);
					RedrawMaterialDiagram();
				}
				return myMaterialGraphDrawingControl2;
			}
		}

		/// <summary>
		/// Concrete always shows the second graph. Other materials show it only when the
		/// report-main-detail module is unavailable and MaterialReinfGraph2Visible returns true.
		/// With no actual material the graph is hidden.
		/// </summary>
		public bool MaterialGraph2Visible
		{
			get
			{
				if (this.MaterialDRD.ActualItem() != null)
				{
					if (this.MaterialDRD.ActualItem().Behavior.MaterialType != MaterialType.Concrete)
					{
						if (!Resource.AvailableReportMainDetailModul)
							return MaterialReinfGraph2Visible();
						return false;
					}
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Starts from fck 25 and replaces it with the fck the service returns for concrete, when
		/// the callback runs before the return. The coefficient is 30 / fck clamped to [1/3, 1],
		/// with fck below 0.001 treated as 1.2. Examples: fck 25 gives 1.2, clamped to 1; fck 60
		/// gives 0.5; fck 100 gives 0.3, clamped to 0.3333.
		/// </summary>
		public string ReductionFactorWarning
		{
			get
			{
				double fck = 25;

				if (this.MaterialDRD.ActualItem() != null)
					if (this.MaterialDRD.ActualItem().Behavior.MaterialType == MaterialType.Concrete)
						this.myService.DRDesignMaterialFck(this.MaterialDRD.ActualItem().Id,
														   delegate (GALVENO.StructModel.Libraries.Material.IMaterial mat)
														   {
															   if (mat != null)
																   fck = mat.fck;
															   else
																   Log.Instance.Error("MainEditorVM.ReductionFactorWarning DRDesignMaterialFck return material = null");
														   });

				double reductionCoeff = (fck < 0.001) ? 1.2 : 30 / fck;
				reductionCoeff = Math.Min(Math.Max(reductionCoeff, 0.3333333333333333), 1);
				CI.Common.UnitConverters.CoeffConverter converter = new CI.Common.UnitConverters.CoeffConverter();
				// The coefficient is formatted by the coefficient converter and inserted into the
				// warning text resource.
				return string.Format(SyneLin.WsLibCssClient.Resource.WarningDefaultValue, converter.Convert(reductionCoeff, typeof(double), SyneLin.WsLibCssClient.Resource.CoeffConverterParameter, null));
			}
		}

		/// <summary>
		/// True only for reinforcement whose code data is SteelRebar or Fabric; the value comes
		/// from the service callback, so it stays false if that callback does not run before the
		/// return.
		/// </summary>
		private bool MaterialReinfGraph2Visible()
		{
			bool visible = false;

			if (this.MaterialDRD.ActualItem() != null)
				if (this.MaterialDRD.ActualItem().Behavior.MaterialType == MaterialType.Reinforcement)
					this.myService.DRDesignMaterialCode(this.MaterialDRD.ActualItem().Id,
														delegate (SyneLin.DRDesign.Data.DRDesignCmdData mat)
														{
															if (mat != null)
																if (mat.MaterialType == MaterialType.SteelRebar || mat.MaterialType == MaterialType.Fabric)
																	visible = true;
														});

			return visible;
		}

		/// <summary>
		/// The setter redraws only when the value really changes, so assigning the same value twice
		/// costs nothing.
		/// </summary>
		public bool GraphEthParameter
		{
			set
			{
				if (value != graphEthParameter)
				{
					graphEthParameter = value;
					RedrawMaterialDiagram();
				}
			}
			get
			{
				return graphEthParameter;
			}
		}

		/// <summary>
		/// Same check as MaterialReinfGraph2Visible, with the extra condition that the code setup's
		/// country is US.
		/// </summary>
		public bool ReinfDiagHorizontWarningVisible
		{
			get
			{
				bool visible = false;

				if (this.MaterialDRD.ActualItem() != null)
					if (this.MaterialDRD.ActualItem().Behavior.MaterialType == MaterialType.Reinforcement)
						this.myService.DRDesignMaterialCode(this.MaterialDRD.ActualItem().Id,
															delegate (SyneLin.DRDesign.Data.DRDesignCmdData mat)
															{
																if (mat != null)
																	if (this.CodeSetup.Behavior.Countries == Country.US &&
																		(mat.MaterialType == MaterialType.SteelRebar || mat.MaterialType == MaterialType.Fabric)
																		)
																		visible = true;
															});

				return visible;
			}
		}

		#region Code Setup - Eurocode

		/// <summary>
		/// Shown whenever the actual DRD material is concrete, matching the case where
		/// ReductionFactorWarning reads fck.
		/// </summary>
		public bool ReductionFactorWarningVisible
		{
			get
			{
				if (this.MaterialDRD.ActualItem() != null)
					return this.MaterialDRD.ActualItem().Behavior.MaterialType == MaterialType.Concrete;

				return false;
			}
		}

		/// <summary>
		/// Rebinds both graph controls to their scene providers, then raises change notifications
		/// for the data IDs of the member-data edit panels that depend on the material diagrams.
		/// Accessing the properties here may create the controls first.
		/// </summary>
		public void RedrawMaterialDiagram()
		{
			this.MaterialGraphDrawingControl.SetSceneProvider(SceneProviderMaterialGraph, FlagAlignment.None);
			this.MaterialGraphDrawingControl2.SetSceneProvider(SceneProviderMaterialGraph2, FlagAlignment.None);

			this.DataHasChanged(SyneLin.DRDesign.Data.DataID.MemberDataEditCallMultiAxialStressStrainDiag);
			this.DataHasChanged(SyneLin.DRDesign.Data.DataID.MemberDataEditCallReinforcementUserDiagram);
			this.DataHasChanged(SyneLin.DRDesign.Data.DataID.MemberDataEditCallSandA11);
			this.DataHasChanged(SyneLin.DRDesign.Data.DataID.MemberDataEditCallSandA12);
			this.DataHasChanged(SyneLin.DRDesign.Data.DataID.MemberDataEditCallSandA13);
			this.DataHasChanged(SyneLin.DRDesign.Data.DataID.MemberDataEditCallSandA2);
			this.DataHasChanged(SyneLin.DRDesign.Data.DataID.MemberDataEditCallNonUniformTempGrad);
		}

		/// <summary>
		/// Falls back to the generic stress-strain header; for reinforcement it uses the name from
		/// the code data when the service callback sets it before the return.
		/// </summary>
		public string StressStrainGraphHeader
		{
			get
			{
				string header = SyneLin.WsLibCssClient.Resource.StressStrainDiagram;

				if (this.MaterialDRD.ActualItem() != null)
					if (this.MaterialDRD.ActualItem().Behavior.MaterialType == MaterialType.Reinforcement)
						this.myService.DRDesignMaterialCode(this.MaterialDRD.ActualItem().Id,
															delegate (SyneLin.DRDesign.Data.DRDesignCmdData mat)
															{
																if (mat != null)
																	header = string.Format(SyneLin.WsLibCssClient.Resource.WarningStressStrain, mat.Name);
															});

				return header;
			}
		}

		/// <summary>
		/// Evaluates the same condition as MaterialReinfGraph2Visible, without the module check.
		/// </summary>
		public bool ReinforcementUserDiagramMechanicalPropExplVisible
		{
			get
			{
				bool visible = false;

				if (this.MaterialDRD.ActualItem() != null)
					if (this.MaterialDRD.ActualItem().Behavior.MaterialType == MaterialType.Reinforcement)
						this.myService.DRDesignMaterialCode(this.MaterialDRD.ActualItem().Id,
															delegate (SyneLin.DRDesign.Data.DRDesignCmdData mat)
															{
																if (mat != null)
																	if (mat.MaterialType == MaterialType.SteelRebar || mat.MaterialType == MaterialType.Fabric)
																		visible = true;
															}
													   );

				return visible;
			}
		}

		/// <summary>
		/// Reinforcement and concrete each get their own header; other materials, or no actual
		/// material, give an empty string.
		/// </summary>
		public string MaterialGraph2Header
		{
			get
			{
				if (this.MaterialDRD.ActualItem() != null)
					if (this.MaterialDRD.ActualItem().Behavior.MaterialType == MaterialType.Reinforcement)
						return SyneLin.WsLibCssClient.Resource.AisdHeaderMaterialGraphPreviewreBar;

				if (this.MaterialDRD.ActualItem() != null)
					if (this.MaterialDRD.ActualItem().Behavior.MaterialType == MaterialType.Concrete)
						return SyneLin.WsLibCssClient.Resource.AisdHeaderMaterialGraphPreviewConcrete;

				return string.Empty;
			}
		}

		/// <summary>
		/// Requests graph index 0 for the actual DRD material. With no actual material the ID is 0,
		/// the service is not called and the callback never runs. SceneProviderMaterialGraph2
		/// differs only in asking for index 1.
		/// </summary>
		private void SceneProviderMaterialGraph(Action<Scene2D> callback)
		{
			int myActualId = (this.MaterialDRD.ActualItem() != null) ? this.MaterialDRD.ActualItem().Id : 0;
			if (myActualId > 0)
			{
				myService.DRDSceneProviderAsync2(myActualId,
												GraphEthParameter,
												0,
												(sc) => { callback(sc); }
											);
			}
		}

		private void SceneProviderMaterialGraph2(Action<Scene2D> callback)
		{
			int myActualId = (this.MaterialDRD.ActualItem() != null) ? this.MaterialDRD.ActualItem().Id : 0;
			if (myActualId > 0)
			{
				myService.DRDSceneProviderAsync2(myActualId,
												GraphEthParameter,
												1,
												(sc) => { callback(sc); }
											);
			}
		}

		#endregion

		/// <summary>
		/// The processing identifier and the unit-settings subscription are set up on the first
		/// call only, so repeated opens do not subscribe twice. The callback always receives true.
		/// </summary>
		public override void OpenData(Action<bool> callback)
		{
			if (bFirstOpenData == true)
			{
				Wrapper.ProcessingIdentifier = myService.ProcessingIdentifier;
				SubscribeEvents();
				bFirstOpenData = false;
			}

			if (callback != null)
				callback(true);

			SelectionService.ClosePluginForMru();
		}

		/// <summary>
		/// Clears the reference selection before saving so that no selection is held while the
		/// editor data is written.
		/// </summary>
		public override void UpdateData(Action callback)
		{
			SelectionService.SetReferenceSelection(0);
			regenerateAfterSave = true;
			LoadDataHelper.SaveDataEditor(this, callback);
		}

		/// <summary>
		/// After clearing the selection, a project with changes since the last close
		/// (bChangedBeforeUpdate) is closed only through AskCloseProject, whose continuation clears
		/// the flag and calls the callback. Otherwise the callback runs at once.
		/// </summary>
		public override void CloseData(Action callback)
		{
			SelectionService.SetReferenceSelection(0);
			SelectionService.ActivateSelectionItem(SelectionService.Items.GetItemByString(""));

			if (this.bChangedBeforeUpdate)
			{
				this.AskCloseProject(
					delegate
					{
						this.bChangedBeforeUpdate = false;
						if (callback != null)
							callback();
					}
				);
				return;
			}

			if (callback != null)
				callback();
		}

		/// <summary>
		/// Initializes every list and then the code setup. InitializeSetup initializes myCodeSetup
		/// a second time before attaching its first item to the code-setup DAL.
		/// </summary>
		private void InitializeVM()
		{
			myPrj.Initialize(null);
			myMaterial.Initialize(null);
			myMaterialDRD.Initialize(null);
			myCrossSection.Initialize(null);
			myDRDesigns.Initialize(null);
			myCodeSetup.Initialize(null);
			myMemberDataList.Initialize(null);
			myDRDMaterialData.Initialize(null);
			InitializeSetup();
			OnInitialized();
		}

		private void InitializeSetup()
		{
			myCodeSetup.Initialize(null);
			myCodeSetup.Items[0].Setup(myDalLibCodeSetup);
		}

		/// <summary>
		/// Cleans the lists and rebuilds them through InitializeVM; OnDispose uses it after the
		/// wrapper has been cleared.
		/// </summary>
		private void CleanVM()
		{
			myPrj.CleanAll();
			myMaterial.CleanAll();
			myMaterialDRD.CleanAll();
			myCrossSection.CleanAll();
			myMemberDataList.CleanAll();
			myDRDMaterialData.CleanAll();
			myCodeSetup.CleanAll();
			InitializeVM();
		}

		/// <summary>
		/// The subscription token is not kept; UnsubscribeEvents removes the handler by delegate
		/// instead.
		/// </summary>
		private void SubscribeEvents()
		{
			var subToken = Container.Resolve<IEventAggregator>()
									 .GetEvent<UnitsSettingsChangedEvent>()
									 .Subscribe(this.OnUnitSetingsChanged);
		}

		private void UnsubscribeEvents()
		{
			Container.Resolve<IEventAggregator>()
									 .GetEvent<UnitsSettingsChangedEvent>()
									 .Unsubscribe(this.OnUnitSetingsChanged);
		}

		/// <summary>
		/// Only the project, material and design tasks refresh the UI on a unit change, but the
		/// service is notified for every task.
		/// </summary>
		private void OnUnitSetingsChanged(bool obj)
		{
			switch (Setup.MainElement)
			{
				case DRDModeler.Data.TaskID.ProjectSetup:
				case DRDModeler.Data.TaskID.Materials:
				case DRDModeler.Data.TaskID.DRDesign:
				case DRDModeler.Data.TaskID.DRDesign3D:
					RefreshUI();
					break;
			}

			myService.DataHasChanged(null);
		}

		/// <summary>
		/// Does nothing unless the owner is MainPlugIn. refreshUIlock blocks nested calls while the
		/// owner refreshes units.
		/// </summary>
		public override void RefreshUI()
		{
			if (!refreshUIlock)
			{
				if (Owner is MainPlugIn)
				{
					refreshUIlock = true;
					(Owner as MainPlugIn).RefreshUnits_v9();
					refreshUIlock = false;
				}
			}
		}

		/// <summary>
		/// The event handler is detached before the wrapper and the view models are cleared, so a
		/// unit change during disposal does not reach half-cleared lists.
		/// </summary>
		protected override void OnDispose()
		{
			UnsubscribeEvents();
			Wrapper.Clear();
			CleanVM();
		}

		/// <summary>
		/// The setter first activates the last-open tab in the design plug-in, when one is set, and
		/// then parses the name into Setup.MainElement; an unknown name throws.
		/// </summary>
		public override string TaskID
		{
			get { return Setup.MainElement.ToString(); }
			set
			{
				if (DRDesignPlugIn != null)
					((DRDModeler.DRDPlugIn.DRDPlugIn)DRDesignPlugIn).ActivateTask(Resource.LastOpenTab);
				Setup.MainElement = (DRDModeler.Data.TaskID)Enum.Parse(typeof(DRDModeler.Data.TaskID), value, false);
			}
		}

		#endregion

		/// <summary>
		/// Dispatches ribbon commands by name; a null or unknown name does nothing. The
		/// selection-library window handle is cleared after every command.
		/// </summary>
		private void OnAction(string arg)
		{
			if (arg != null)
			{
				MainEditorVM.WizardData wd;
				switch (arg)
				{
					// With existing designs a plain design is added; for the first design,
					// NewEmptyDetail also creates materials and member data.
					case MainEditorCommands.NewDRDesign:
						if (DRDesigns.Items.Any())
							AddDRD(null, null);
						else
							NewEmptyDetail(null, null);
						break;

					case MainEditorCommands.EditDRDesign:
						EditDRDesign(true);
						break;

					case MainEditorCommands.DeleteDRDesign:
						DeleteDRDesignItem();
						break;

					case MainEditorCommands.CopyDRDesign:
						CopyDRDesignItem();
						break;

					case MainEditorCommands.NewDetail:
						NewEmptyDetail(null, null);
						break;

					case MainEditorCommands.TopologyWall:
					case MainEditorCommands.TopologyFactory:
					case MainEditorCommands.TopologyMember:
					case MainEditorCommands.TopologyImport:
						// Wizard data is prefilled from the first project material only when
						// materials exist; otherwise null is passed and AddTopology builds default
						// data.
						wd = null;
						if (Wrapper.DRDProjectSetup.MaterialData.Count > 0)
						{
							wd = new WizardData();
							wd.Material = Wrapper.DRDProjectSetup.MaterialData.Items.First();
							wd.Code = Wrapper.DRDProjectSetup.CodeSetup.CodeType;
							wd.AnnexType = Wrapper.DRDProjectSetup.CodeSetup.AnnexType;
							wd.IsMatEditable = false;
						}
						TopologyGroup(arg, wd, null);
						break;

					case MainEditorCommands.CalculateAll:
						CalculateAll();
						break;

					case MainEditorCommands.AddMemberData:
						{
							// The actual member data, when there is one, serves as the template;
							// NaN leaves the concrete cover unset.
							int itemIndex = this.AddNewMemberData(myMemberDataList.ActualItem() != null ? myMemberDataList.ActualItem().Behavior : null, Double.NaN, true);
						}
						break;

					case MainEditorCommands.DeleteMemberData:
						DeleteActualMemberDataItem();
						break;

					case MainEditorCommands.Wizard:
						NewFromWizard();
						break;

					case MainEditorCommands.MprlEditor:
						OpenMrplEditor();
						break;
				}
			}
			mySFLibInstance.ClearWindowHandle();
		}

		/// <summary>
		/// Opens the material property editor as a modal window owned by the main application
		/// window.
		/// </summary>
		private void OpenMrplEditor()
		{
			SyneLin.MprlEditor.MainWindow wndMprlEditor = new SyneLin.MprlEditor.MainWindow();
			wndMprlEditor.Owner = Application.Current.MainWindow;
			Nullable<bool> ret = wndMprlEditor.ShowDialog();
		}

		/// <summary>
		/// Wizard data is prefilled only when the project already has cross-sections or member
		/// data. It uses clones of the first concrete, reinforcement and prestress materials (null
		/// where a type is missing), the actual member data's concrete cover (0.02 without one) and
		/// the project's code and annex. The main window is activated again after the modal wizard
		/// closes.
		/// </summary>
		private void NewFromWizard()
		{
			MainEditorVM.WizardData wd = null;
			var projectSetup = Wrapper.DRDProjectSetup;
			if (projectSetup.CrossSections.Count > 0 || projectSetup.MemberData.Count > 0)
			{
				wd = new WizardData();
				wd.Material = projectSetup.MaterialData.Items.Any(m => m.Mprl.MaterialType == MaterialType.Concrete)
					? projectSetup.MaterialData.Items.FirstOrDefault(m => m.Mprl.MaterialType == MaterialType.Concrete).Clone() as MaterialData
					: null;
				wd.MaterialReinforcement = projectSetup.MaterialData.Items.Any(m => m.Mprl.MaterialType == MaterialType.Reinforcement)
					? projectSetup.MaterialData.Items.FirstOrDefault(m => m.Mprl.MaterialType == MaterialType.Reinforcement).Clone() as MaterialData
					: null;
				wd.MaterialPrestress = projectSetup.MaterialData.Items.Any(m => m.Mprl.MaterialType == MaterialType.Prestress)
					? projectSetup.MaterialData.Items.FirstOrDefault(m => m.Mprl.MaterialType == MaterialType.Prestress).Clone() as MaterialData
					: null;
				wd.ConcreteCover = (myMemberDataList.ActualItem() != null) ? myMemberDataList.ActualItem().ConcreteCover : 0.02;
				wd.Code = projectSetup.CodeSetup.CodeType;
				wd.AnnexType = projectSetup.CodeSetup.AnnexType;
			}

			Nullable<bool> ret = CreateNewProjectWizard(wd, null).ShowDialog();
			if (Application.Current != null)
			{
				if (Application.Current.MainWindow != null)
					Application.Current.MainWindow.Activate();
			}
		}

		/// <summary>
		/// A null or unknown command is disabled. Commands on the actual design need an actual
		/// design; CalculateAll needs at least one design without results, so an empty list
		/// disables it.
		/// </summary>
		private bool CanAction(string arg)
		{
			if (arg != null)
			{
				switch (arg)
				{
					case MainEditorCommands.TopologyWall:
					case MainEditorCommands.TopologyMember:
					case MainEditorCommands.TopologyFactory:
					case MainEditorCommands.TopologyImport:
					case MainEditorCommands.NewDRDesign:
					case MainEditorCommands.NewDetail:
					case MainEditorCommands.Wizard:
					case MainEditorCommands.AddMemberData:
						return true;

					case MainEditorCommands.DeleteDRDesign:
					case MainEditorCommands.EditDRDesign:
					case MainEditorCommands.CopyDRDesign:
						return myDRDesigns.ActualItem() != null;

					case MainEditorCommands.MprlEditor:
						return true;

					case MainEditorCommands.DeleteMemberData:
						return CanDeleteMemberDataItem(myMemberDataList.ActualItem());

					case MainEditorCommands.CalculateAll:
						return myDRDesigns.Items.Any(c => !c.HasResults);
				}
			}
			return false;
		}

		/// <summary>
		/// A member-data item can be deleted only when no design references its ID; a null item
		/// cannot be deleted.
		/// </summary>
		private bool CanDeleteMemberDataItem(MemberDataVM item)
		{
			var selectedMemberDataItem = item;
			if (selectedMemberDataItem != null)
				if (myDRDesigns != null)
					return !myDRDesigns.Items.Any(d => d.MemberDataID == selectedMemberDataItem.Id);
				else
					return true;
			return false;
		}

		/// <summary>
		/// Runs on the thread pool. A report client is resolved with the default report options,
		/// the report for this processing identifier, type and culture is requested, and the worker
		/// blocks until the result arrives. The client is disposed when the block ends, even when
		/// waiting throws.
		/// </summary>
		internal Task<DocumentIdentifierData> GetReportTask(CultureInfo culture, TypeReport type)
		{
			return Task.Run(() =>
			{
				DocumentIdentifierData iString = null;
				using (WsDalReport<IWsReport, MainReportData> reportClient = Container.Resolve<WsDalReport<IWsReport, MainReportData>>(
																	new ParameterOverride("DefaultOptions", SyneLin.DRDesign.Data.ReportDataService.ReportCmdDefaultOptions)))
				{
					MainReportData param = new MainReportData();
					param.ProcessingIdentifier = this.myService.ProcessingIdentifier;
					param.ReportType = type;
					param.CultureForReport = Converters.ToCultureIdentificator(culture);
					var task = reportClient.GetReportDataAsync(param);
					try
					{
						task.Wait();
						iString = task.Result;
					}
					finally
					{
						if (task != null)
							task.Dispose();
					}
				}

				return iString;
			});
		}

		internal bool AdvancedModuleAvailable()
		{
			return Resource.AvailableReportMainDetailModul;
		}

		/// <summary>
		/// True only when the license returns the numeric plug-in option and its value is above
		/// zero. WallModuleAvailable and DetailModuleAvailable apply the same rule to other option
		/// numbers.
		/// </summary>
		protected bool EnhancedModuleAvailable()
		{
			object val = null;
			if (ApplicationInfo.Instance.License.GetPlugInNumOption(1044, ref val))
				if (val != null && (uint)val > 0)
					return true;
			return false;
		}

		internal bool WallModuleAvailable()
		{
			object val = null;
			if (ApplicationInfo.Instance.License.GetPlugInNumOption(1042, ref val) && val != null)
				if ((uint)val > 0)
					return true;
			return false;
		}

		internal bool DetailModuleAvailable()
		{
			object val = null;
			if (ApplicationInfo.Instance.License.GetPlugInNumOption(1043, ref val))
				if (val != null && (uint)val > 0)
					return true;
			return false;
		}

		/// <summary>
		/// Writes the report setup flags before building the control: detail modules and the detail
		/// summary follow the report type, and the wall and part flags come from the design
		/// plug-in.
		/// </summary>
		internal Control GetReportSetupControl(TypeReport type)
		{
			this.Wrapper.ReportSetup.SubDetail = true;
			this.Wrapper.ReportSetup.SummaryDetail = type == TypeReport.Detail;
			this.Wrapper.ReportSetup.DetailModules = type == TypeReport.Detail;
			this.Wrapper.ReportSetup.WallModule = (DRDesignPlugIn as DRDModeler.DRDPlugIn.DRDPlugIn).WallModuleAvailable;
			this.Wrapper.ReportSetup.PartModule = (DRDesignPlugIn as DRDModeler.DRDPlugIn.DRDPlugIn).PartModuleAvailable;

			var control = new ReportSetupControl_v9();
			control.SetVM(this);
			control.CodeType = this.Wrapper.ProjectData.CodeType;
			control.ViewModel.Project = this.ProjectSetup;
			return control;
		}

		public DiViewModelList<MaterialVM> Material { get { return myMaterial; } }
		public DiViewModelList<DRDMaterialVM> MaterialDRD { get { return myMaterialDRD; } }
		public DiViewModelList<DRDMaterialDataVM> DRDMaterialData { get { return myDRDMaterialData; } }

		public List<int> UnusedMaterials()
		{
			return this.Wrapper.UnusedMaterials();
		}

		public void DeleteUnusedMaterials()
		{
			this.Wrapper.DeleteUnusedMaterials();
		}

		/// <summary>
		/// CheckIsUsed reports through a callback; the view model is passed on when that result is
		/// true, and null is passed otherwise.
		/// </summary>
		public void ChangeTypeMaterial(MaterialVM vm, Action<MaterialVM> onAfterchange)
		{
			vm.Behavior.CheckIsUsed(this.Wrapper.Materials, (b) =>
			{
				if (onAfterchange != null)
				{
					onAfterchange(b ? vm : null);
				}
			});
		}

		#region Invoke

		/// <summary>
		/// With synchronous true the call blocks until the UI thread has run the action; otherwise
		/// it is queued with BeginInvoke and the method returns at once.
		/// </summary>
		public static void InvokeOnUIThread(System.Action action, bool synchronous)
		{
			if (synchronous)
			{
				Application.Current.Dispatcher.Invoke(action);
				return;
			}
			var UIDispatcherAsyncOperation = Application.Current.Dispatcher.BeginInvoke(action);
		}

		#endregion

		public SyneLin.WsLibCssClient.CssVM ActualCSS
		{
			get
			{
				return myCrossSection.ActualItem();
			}
		}

		/// <summary>
		/// The selection dialog offers design cross-sections of any material type without composite
		/// sections; an empty material list is passed as null. A null selection means the dialog
		/// was left without a choice, and nothing is added.
		/// </summary>
		public void AddCrossSection(SyneLin.WsLibCssClient.CssVM sel)
		{
			CssTypeFilter filter = new CssTypeFilter();
			filter.MaterialFilter = MaterialType.Undefined;
			filter.CompositeCss = false;
			filter.DRDesignCss = true;
			filter.SelectCss(Wrapper.GetActualMaterial,
				Wrapper.Materials.Count == 0 ? null : Wrapper.Materials,
				Wrapper.Container.Resolve<IDictionary<int, IUnitData>>(),
				Wrapper.ProjectData.CodeType,
				(css) =>
				{
					if (css != null)
					{
						int itemIndex = Wrapper.AddCrossSection(css);
					}
				}, true);
		}

		public void DeleteCrossSection(SyneLin.WsLibCssClient.CssVM css)
		{
			bool ret = Wrapper.CrossSectionList.Remove(css.Id);
		}

		public void CopyCrossSection(SyneLin.WsLibCssClient.CssVM sel)
		{
			int itemIndex = Wrapper.AddCrossSection(sel.Behavior.Clone());
		}

		/// <summary>
		/// Lets the user pick a replacement cross-section and writes it into the existing entry
		/// with the same ID. The material lookup returns the Mprl of the first material with the
		/// requested type, or null when none exists. onAfterchange runs only when a section was
		/// chosen.
		/// </summary>
		public void ChangeTypeCrossSection(SyneLin.WsLibCssClient.CssVM vm, Action<SyneLin.WsLibCssClient.CssVM> onAfterchange)
		{
			CssTypeFilter filter = new CssTypeFilter();
			filter.MaterialFilter = MaterialType.Undefined;
			filter.CompositeCss = false;
			filter.DRDesignCss = true;

			Func<MaterialType, MaterialMprlData> getMaterial = (type) =>
			{
				MaterialDiWrapper mat = Wrapper.Materials.Items.FirstOrDefault(o => o.MaterialType == type);
				if (mat == null)
					return null;
				return mat.Mprl;
			};

			DiWrapperDictionary<MaterialData, MaterialDiWrapper> materials;
			if (Wrapper.Materials.Count != 0)
				materials = Wrapper.Materials;
			else
				materials = null;

			filter.SelectCss(getMaterial, materials, Wrapper.Container.Resolve<IDictionary<int, IUnitData>>(), Wrapper.ProjectData.CodeType, (css) =>
			{
				if (css != null)
				{
					Wrapper.CrossSectionList.Update(css, vm.Id);
					if (onAfterchange != null)
					{
						onAfterchange(vm);
					}
				}
			}, true);
		}

		/// <summary>
		/// Is cross-section used by any member
		/// </summary>
		public bool IsUsedCss(int idCss)
		{
			return Wrapper.IsUsedCss(idCss);
		}

		public void BeforeDeleteCss(int idCss)
		{
			this.Wrapper.BeforeDeleteCss(idCss);
		}

		/// <summary>
		/// Makes every design actual in turn while the plug-in is active, so each is loaded before
		/// Calculate runs on all IDs. Results are then copied back to the view models and the
		/// previous actual item is restored, which may be null. With no designs nothing happens.
		/// </summary>
		private void CalculateAll()
		{
			if (myDRDesigns.Items.Select(c => c.DRDesignWr.UniqueId).ToList().Count > 0)
			{
				var drdPlugIn = (DRDModeler.DRDPlugIn.DRDPlugIn)DRDesignPlugIn;
				drdPlugIn.IsActive(true);
				MainDataVM actual = myDRDesigns.ActualItem();
				foreach (var item in myDRDesigns.Items)
				{
					// With no actual item, every item is made actual in turn.
					if (actual == null || item.Id != actual.Id)
						myDRDesigns.SetActualItem(item);
				}

				List<Guid> ids = new List<Guid>();
				foreach (var item in myDRDesigns.Items)
					ids.Add(item.DRDesignWr.UniqueId);

				drdPlugIn.Calculate(ids);
				RefreshResultsAllItems();
				drdPlugIn.IsActive(false);
				myDRDesigns.SetActualItem(actual);
			}
		}

		/// <summary>
		/// The plug-in exposes the header of the actual design only, so each design is made actual
		/// to read its results; a missing Results value counts as no results. The last design is
		/// left actual, and callers restore their own actual item.
		/// </summary>
		private void RefreshResultsAllItems()
		{
			var drdPlugIn = (DRDModeler.DRDPlugIn.DRDPlugIn)DRDesignPlugIn;
			if (drdPlugIn.IsLoaded)
			{
				drdPlugIn.IsActive(true);

				foreach (var d in myDRDesigns.Items)
				{
					myDRDesigns.SetActualItem(d);
					var drdHdw = drdPlugIn.DRDHeaderDataVM;
					if (drdHdw != null)
					{
						d.HasResults = drdHdw.Results.HasValue ? drdHdw.Results.Value : false;
						d.ResultsInvalid = drdHdw.ResultsInvalid;
						d.Utilization = drdHdw.Utilization;
						d.Reserve = drdHdw.Reserve;
					}
				}

				drdPlugIn.IsActive(false);
			}
		}

		/// <summary>
		/// Visibility of debug command
		/// </summary>
		public Visibility DebugVisibility { get { return Visibility.Collapsed; } }

		/// <summary>
		/// Assigning a plug-in moves both event handlers from the previous plug-in to the new one;
		/// assigning the same instance again detaches and re-attaches, so handlers are never
		/// doubled. Assigning also clears the changed-data mark and schedules a refresh on the next
		/// idle pass.
		/// </summary>
		public IPlugIn DRDesignPlugIn
		{
			get { return this.myDRDesignPlugIn; }
			set
			{
				if (value != null)
				{
					if (this.myDRDesignPlugIn != null)
					{
						this.myDRDesignPlugIn.OnChangedActualTask -= myDRDesignPlugIn_OnChangedActualTask;
						this.myDRDesignPlugIn.OnChangedData -= myDRDesignPlugIn_OnChangedData;
					}
					this.myDRDesignPlugIn = value;
					this.myDRDesignPlugIn.OnChangedActualTask += myDRDesignPlugIn_OnChangedActualTask;
					this.myDRDesignPlugIn.OnChangedData += myDRDesignPlugIn_OnChangedData;
					this.myChangedDRDesignData = false;

					this.bFirstIdleAfterGonnectionPluginSet = false;
				}
				else
				{
					// When null is assigned, the previous plug-in must exist. Both the task
					// handler and the data handler are detached.
					this.myDRDesignPlugIn.OnChangedActualTask -= myDRDesignPlugIn_OnChangedActualTask;
					this.myDRDesignPlugIn.OnChangedData -= myDRDesignPlugIn_OnChangedData;
					this.myDRDesignPlugIn = null;
					this.myChangedDRDesignData = false;
					// Dropping the DAL makes the next DRDesignDAL access build a new one.
					myDRDesignDAL = null;
				}
			}
		}

		/// <summary>
		/// Handles one deferred task per pass. A pending topology item is added and the pass ends.
		/// On the very first pass either the start-up wizard opens or, after a new plug-in
		/// assignment, the plug-in is refreshed. The first pass also handles results: in an active
		/// project all results are deleted; otherwise results are deleted when the license lacks a
		/// module that a design needs.
		/// </summary>
		public override void OnIdle()
		{
			this.DestroyTrayApplicationForOffline();
			// Keeps calling FirstRunNewProject on each idle pass until it returns true.
			if (this.setFirstOpenNewProject == true)
				this.setFirstOpenNewProject = !((DRDModeler.DRDPlugIn.DRDPlugIn)this.DRDesignPlugIn).FirstRunNewProject(true);
			if (this.myIdleAddItem != null)
			{
				var data = this.myIdleAddItem.Item1;
				var dataBack = this.myIdleAddItem.Item2;
				this.myIdleAddItem = null;
				this.AddDRDesignProgress(data, dataBack, null);
				return;
			}

			// The first-pass state is read before it is cleared, so the blocks below can still act
			// on it in this pass.
			bool first = this.bFirsOnIdle;
			bFirsOnIdle = false;

			if (first && ((MainPlugIn)Owner).RAMMenuDRDesignToolsPackages)
			{
				this.bFirsOnIdle = false;
				Nullable<bool> ret = CreateNewProjectWizard(null, null).ShowDialog();
				if (Application.Current != null)
				{
					if (Application.Current.MainWindow != null)
						Application.Current.MainWindow.Activate();
				}
				this.setFirstOpenNewProject = true;
			}
			else if (this.bFirstIdleAfterGonnectionPluginSet == false)
			{
				this.bFirstIdleAfterGonnectionPluginSet = true;
				// The plug-in is refreshed only when the design items have an actual item.
				if (myDRDesigns.Wrappers.Count > 0 && myDRDesigns.ActualItem() != null)
					DRDesignPlugInRefresh(myDRDesigns.ActualItem().DRDesignWr, false);
			}

			if (this.regenerateAfterSave == true)
			{
				this.regenerateAfterSave = false;
			}

			if (first)
			{
				// ProjectContext is tested as bit flags: Active must be set, and New additionally
				// opens the new-project backstage page.
				if ((this.Wrapper.DRDProjectSetup.ProjectContext & ProjectContextEnum.Active) > 0)
				{
					if ((this.Wrapper.DRDProjectSetup.ProjectContext & ProjectContextEnum.New) > 0)
						RibbonBackstage.NewProject.Open(null);
					List<Guid> itemsAfterUpdate = myDRDesigns.Items.Select(c => c.DRDesignWr.UniqueId).ToList();
					if (itemsAfterUpdate != null)
						if (itemsAfterUpdate.Count > 0)
						{
							this.CheckNotOpenedDetail(itemsAfterUpdate);
							myService.DeleteResults(null, null);
							return;
						}
				}
				else if (!WallModuleAvailable() || !DetailModuleAvailable())
				{
					List<Guid> checkedItems = new List<Guid>();
					foreach (IDiWrapper item in myDRDesigns.Wrappers.Items)
					{
						if (item is MainDataWr)
						{
							var itemBehavior = item as MainDataWr;
							if (itemBehavior.DRDesignData != null)
							{
								if (itemBehavior.DRDesignData.GeomData.Any(c => c.MainCommand == DRDesignCmdTypes.CreateMember1DCommandGuid) && !DetailModuleAvailable())
								{
									checkedItems.Add(itemBehavior.UniqueId);
								}
								else if (itemBehavior.DRDesignData.GeomData.Any(c => c.MainCommand == DRDesignCmdTypes.CreateWallCommandGuid || c.MainCommand == DRDesignCmdTypes.CreateDiaphragmCommandGuid))
								{
									if (!WallModuleAvailable())
										checkedItems.Add(itemBehavior.UniqueId);
								}
							}
						}
					}
					if (checkedItems.Count > 0)
					{
						RibbonBackstage.ResultsDeleted.Open(null);
						this.DeleteResultsAllItems();
					}
				}
			}
		}

		/// <summary>
		/// Any plug-in data change marks the data for reading back on the next save. When the
		/// plug-in was closed, the next plug-in refresh in OnDataChanged is skipped and the user is
		/// asked about closing once the plug-in is active.
		/// </summary>
		private void myDRDesignPlugIn_OnChangedData(SyneLin.Common.PlugIn.IPlugIn sender, SyneLin.Common.PlugIn.TypeChanged typeChange)
		{
			this.myChangedDRDesignData = true;

			if (typeChange == TypeChanged.PluginClosed)
			{
				this.bStopPluginRefresh = true;
				this.myDRDesignPlugIn.IsActive(true, delegate { this.AskCloseProject(null); });
			}
		}

		/// <summary>
		/// Only a change from a task to no task asks about closing the project.
		/// </summary>
		private void myDRDesignPlugIn_OnChangedActualTask(SyneLin.Common.PlugIn.IPlugIn sender, SyneLin.Common.PlugIn.IPlugInTask _old, SyneLin.Common.PlugIn.IPlugInTask _new)
		{
			if (_old != null && _new == null)
			{
				this.AskCloseProject(null);
			}
		}

		public void SaveActualDRDesignData(Action callback = null)
		{
			this.SaveDRDesignData(this.myDRDesigns.ActualItem(), callback);
		}

		/// <summary>
		/// Reads the plug-in data back into the given design only when the plug-in reported
		/// changes; if the wrapper reports that the data changed, the design's results are cleared.
		/// The mark is cleared and the callback runs inside the read callback, otherwise the
		/// callback runs at once.
		/// </summary>
		private void SaveDRDesignData(MainDataVM actual, Action callback = null)
		{
			SelectionService.SetReferenceSelection(0);
			if (this.myChangedDRDesignData == true)
			{
				this.DRDesignDAL.ReadData(
					delegate (DRDModeler.DRDPlugIn.DRDDataManagerData ret)
					{
						if (actual != null)
						{
							if (this.Wrapper.SetDataFromDRD(actual.DRDesignWr, ret))
								actual.DRDesignWr.ClearResults();
						}

						this.myChangedDRDesignData = false;
						if (callback != null)
							callback();
					}
					);
				return;
			}

			if (callback != null)
				callback();
		}

		public event Action<bool> OnDRDItemEnable;

		/// <summary>
		/// Does nothing without a plug-in. The old item's data is saved before the switch so
		/// plug-in edits are not lost. Without a new item the plug-in project is closed and results
		/// are notified; otherwise the new item is loaded into the plug-in. Both paths are skipped
		/// while bStopChangedActual is set when the save completes.
		/// </summary>
		private void myDRDesign_OnChangedActualItem(MainDataVM _old, MainDataVM _new)
		{
			if (this.myDRDesignPlugIn != null)
				this.myDRDesignPlugIn.IsActive(true, delegate
				{
					this.SaveDRDesignData(_old, delegate
									{
										if (!this.bStopChangedActual)
										{
											if (_new == null)
											{
												IsDRDOpen(false);
												((DRDModeler.DRDPlugIn.DRDPlugIn)this.DRDesignPlugIn).CloseProject(delegate
												{
													this.DataHasChanged(MainEditorWr.MainEditor_DRD_Results);
													CommandManager.InvalidateRequerySuggested();
												});
												return;
											}
											this.DRDesignPlugInRefresh(_new.DRDesignWr, false);
											CommandManager.InvalidateRequerySuggested();
										}
									}
									);
				});
		}

		private void myMemberDataList_OnChangedActualItem(MemberDataVM _old, MemberDataVM _new)
		{
			ActionCommand.RaiseCanExecuteChanged();
		}

		private void RaiseDRDesignPluginEnable(bool enable)
		{
			if (this.OnDRDItemEnable != null)
				this.OnDRDItemEnable(enable);
		}

		/// <summary>
		/// Created on first access over the service pipe and kept until the plug-in is set to null.
		/// </summary>
		public DRDModeler.DRDPlugIn.DRDDataManagerProviderDAL DRDesignDAL
		{
			get
			{
				if (myDRDesignDAL == null)
					myDRDesignDAL = new DRDModeler.DRDPlugIn.DRDDataManagerProviderDAL(this.myService.Pipe);
				return myDRDesignDAL;
			}
		}

		/// <summary>
		/// Refreshes the project setup, loads the design's detail data into the plug-in, then on
		/// the plug-in's Invoke opens the client project edit task (when the plug-in has a task
		/// list) and regenerates the 3D scene. taskNavigate is passed on to Scene3DRegenerate.
		/// </summary>
		private void DRDesignPlugInRefresh(MainDataWr _new, bool taskNavigate)
		{
			ProjectSetup.Refresh();
			DRDesignDAL.LoadDetail(Wrapper.GetDetailData(_new), delegate
			{
				IsDRDOpen(true);
				this.DRDesignPlugIn.Invoke(delegate
				{
					if (this.DRDesignPlugIn != null)
						if (this.DRDesignPlugIn.TaskList != null)
						{
							((DRDModeler.DRDPlugIn.DRDPlugIn)this.DRDesignPlugIn).OpenClientProjectEdit();
						}
					Scene3DRegenerate(taskNavigate);
				});
			});
		}

		/// <summary>
		/// Regenerates only in the design task; afterwards results are notified and, with
		/// taskNavigate, the plug-in switches to the client project edit task, or to null when the
		/// task list has none with that name.
		/// </summary>
		internal void Scene3DRegenerate(bool taskNavigate)
		{
			if (Setup.MainElement == DRDModeler.Data.TaskID.DRDesign)
			{
				((DRDModeler.DRDPlugIn.DRDPlugIn)this.DRDesignPlugIn).Regenerate3D(() =>
				{
					this.DataHasChanged(MainEditorWr.MainEditor_DRD_Results);
					if (taskNavigate)
					{
						this.DRDesignPlugIn.ActualTask = this.DRDesignPlugIn.TaskList.FirstOrDefault(obj => obj.Name == SyneLin.DRDesign.IDRDModeler.ClientProjectEdit);
					}
				});
			}
		}

		public Control Control3D
		{
			get
			{
				if (this.DRDesignPlugIn != null)
					return ((DRDModeler.DRDPlugIn.DRDPlugIn)this.DRDesignPlugIn).Control3d;
				return null;
			}
		}

		private void ZoomAll()
		{
		}

		#region Create DRD

		/// <summary>
		/// Appends the next number of the main data list to the resource prefix; a prefix "D" with
		/// next number 3 gives "D3".
		/// </summary>
		internal string FutureDRDesignName()
		{
			string prefix = Resource.DRDesigntName;
			int num = this.Wrapper.MainDataList.NextNumber();
			return prefix + num.ToString();
		}

		/// <summary>
		/// Builds a default pattern when none is given. For American code it takes ACI 318, or the
		/// subcode of the last existing design. Its member data is the actual one, or 0 when none
		/// is actual. The project code type always overwrites the pattern's, and empty checks get
		/// the defaults. A member-data ID not found in the list falls back to the actual member
		/// data.
		/// </summary>
		private void AddDRD(DRDModeler.Data.MainData pattern = null, Action<MainDataWr> beforeRefresh = null)
		{
			if (pattern == null)
			{
				pattern = NodeController.newMainData();

				if (ProjectSetup.Behavior.CodeType == CodeType.American)
				{
					pattern.DRDesignData.AmericanSubcode = AmericanSubcode.Aci318;

					MainDataWr lastDrdwr = this.Wrapper.MainDataList.Items.LastOrDefault();
					if (lastDrdwr != null)
					{
						pattern.DRDesignData.AmericanSubcode = lastDrdwr.DRDesignData.AmericanSubcode;
					}
				}

				pattern.MemberDataID = (MemberDataList.ActualItem() != null) ? MemberDataList.ActualItemId() : 0;
			}

			pattern.DRDesignData.CodeType = ProjectSetup.Behavior.CodeType;
			if (pattern.DRDesignData.Checks.IsEmpty)
				pattern.DRDesignData.SetDefaultChecks(DefaultCheckSetup);

			this.BeginDataEditingNoAskEditor();
			if (!Wrapper.MemberDataList.Items.Any(m => m.MemberDataID == pattern.MemberDataID))
				pattern.MemberDataID = MemberDataList.ActualItemId();

			// Suppresses the plug-in reload that adding may trigger through the actual-item
			// handler; the explicit refresh below loads the new item instead.
			this.bStopChangedActual = true;
			int itemIndex = Wrapper.AddMainData(pattern);
			this.bStopChangedActual = false;
			MainDataWr mnew = Wrapper.MainDataList.GetByIndex(itemIndex);

			// beforeRefresh sees the new wrapper before the plug-in loads it, so changes made
			// there are part of the loaded data.
			if (beforeRefresh != null)
				beforeRefresh(mnew);

			DRDesignPlugInRefresh(mnew, true);
		}

		/// <summary>
		/// Works like AddDRD for a plug-in data set under a wait cursor that the finally block
		/// always restores; data must not be null. Member data used by the item is adjusted to the
		/// content: walls turn Pod or Nad into Zeta, non-wall data turns WallZeta or Zeta into Nad.
		/// The plug-in data is applied after the refresh, and beforeRefresh runs last.
		/// </summary>
		private void AddDRDesignProgress(DRDModeler.Data.MainData pattern, DRDModeler.DRDPlugIn.DRDDataManagerData data, Action<MainDataWr> beforeRefresh = null)
		{
			CursorHelper.SetCursor(System.Windows.Input.Cursors.Wait, System.Windows.Input.Cursors.Arrow, null);
			try
			{
				if (pattern == null)
				{
					pattern = NodeController.newMainData();

					if (ProjectSetup.Behavior.CodeType == CodeType.American)
					{
						pattern.DRDesignData.AmericanSubcode = AmericanSubcode.Aci318;

						MainDataWr lastDrdwr = this.Wrapper.MainDataList.Items.LastOrDefault();
						if (lastDrdwr != null)
						{
							pattern.DRDesignData.AmericanSubcode = lastDrdwr.DRDesignData.AmericanSubcode;
						}
					}

					pattern.MemberDataID = (MemberDataList.ActualItem() != null) ? MemberDataList.ActualItemId() : 0;
				}

				if (pattern.DRDesignData.Checks.IsEmpty)
					pattern.DRDesignData.SetDefaultChecks(DefaultCheckSetup);
				pattern.DRDesignData.CodeType = ProjectSetup.Behavior.CodeType;

				this.BeginDataEditingNoAskEditor();
				if (!Wrapper.MemberDataList.Items.Any(m => m.MemberDataID == pattern.MemberDataID))
					pattern.MemberDataID = MemberDataList.ActualItemId();

				if (data.Model.DRDesignData.ItemCount > 0)
				{
					bool bWall = data.Model.DRDesignData.GeomData.Any(c => c.MainCommand == DRDesignCmdTypes.CreateWallCommandGuid);

					MemberDataWr memberDataWr = Wrapper.MemberDataList.Items.FirstOrDefault(m => m.MemberDataID == pattern.MemberDataID);
					if (memberDataWr != null)
					{
						if (bWall && (memberDataWr.MemberTypes == DirectionOfConcreting.Pod || memberDataWr.MemberTypes == DirectionOfConcreting.Nad))
						{
							memberDataWr.MemberTypes = DirectionOfConcreting.Zeta;
						}
						else if (!bWall && (memberDataWr.MemberTypes == DirectionOfConcreting.WallZeta || memberDataWr.MemberTypes == DirectionOfConcreting.Zeta))
						{
							memberDataWr.MemberTypes = DirectionOfConcreting.Nad;
						}
					}
				}

				this.bStopChangedActual = true;
				int itemIndex = Wrapper.AddMainData(pattern);
				this.bStopChangedActual = false;
				MainDataWr mnew = Wrapper.MainDataList.GetByIndex(itemIndex);

				DRDesignPlugInRefresh(mnew, true);

				if (this.Wrapper.SetDataFromDRD(mnew, data))
					mnew.ClearResults();

				if (beforeRefresh != null)
					beforeRefresh(mnew);
			}
			finally
			{
				CursorHelper.RestoreCursor();
			}
		}

		/// <summary>
		/// Does nothing, and never calls the callback, when no wizard data is given; otherwise the
		/// code setup library for the wizard's code is fetched and applied together with the wizard
		/// data.
		/// </summary>
		internal void SetDesignCode(WizardData wd, Action callback = null)
		{
			if (wd != null)
			{
				this.myService.GetCodeSetupData(new Guid(CodeSetupHelper.GetLibraryId(wd.Code)), delegate (WsLibData ret)
				{
					this.Wrapper.SetWizardSetup(wd, ret);

					if (callback != null)
						callback();
				});
			}
		}

		/// <summary>
		/// Prepares a first design: wizard name and description, missing materials, member data
		/// (existing ones reused, cover 0.02 without wizard data), then a main data item with
		/// American subcode handling and wizard annex, code and description. The callback runs from
		/// AddDRD's beforeRefresh step.
		/// </summary>
		internal void NewEmptyDetail(WizardData wd, Action callback = null)
		{
			if (wd != null)
			{
				ProjectSetup.Name = wd.Name;
				ProjectSetup.Description = wd.Description;
			}

			InitializeAllMaterials(wd);

			InitializeMemberData((wd == null) ? 0.02 : wd.ConcreteCover, false);

			var mainData = NodeController.newMainData();

			if (ProjectSetup.Behavior.CodeType == CodeType.American)
			{
				mainData.DRDesignData.AmericanSubcode = AmericanSubcode.Aci318;

				MainDataWr lastDrdwr = this.Wrapper.MainDataList.Items.LastOrDefault();
				if (lastDrdwr != null)
				{
					mainData.DRDesignData.AmericanSubcode = lastDrdwr.DRDesignData.AmericanSubcode;
				}
			}

			mainData.MemberDataID = (MemberDataList.ActualItem() != null) ? MemberDataList.ActualItemId() : 0;

			if (wd != null)
			{
				mainData.DRDesignData.AnnexType = wd.AnnexType;
				mainData.DRDesignData.CodeType = wd.Code;
				mainData.DRDesignData.Description = wd.Description;
			}

			AddDRD(mainData, (dt) =>
			{
				if (callback != null)
					callback();
			});
		}

		/// <summary>
		/// Guarantees at least one member-data item by adding a default one to an empty list.
		/// </summary>
		private void CheckMemberData()
		{
			if (!Wrapper.MemberDataList.Items.Any())
			{
				AddNewMemberData(null, Double.NaN, true);
			}
		}

		internal void LoadFromTemplate(WizardData wd, Action callback)
		{
			NewEmptyDetail(wd, delegate
			{
				if (callback != null)
					callback();
			});
		}
		#endregion

		/// <summary>
		/// Expects an actual design; the Edit command is enabled only then (see CanAction).
		/// </summary>
		public void EditDRDesign(bool taskNavigate)
		{
			var basic = this.myDRDesigns.ActualItem();
			DRDesignPlugInRefresh(basic.DRDesignWr, taskNavigate);
		}

		/// <summary>
		/// The design is removed only in the continuation of AskCloseDetail, after the plug-in has
		/// handled closing it; without a plug-in nothing is removed.
		/// </summary>
		private void DeleteDRDesignItem()
		{
			var basic = this.myDRDesigns.ActualItem();
			if (basic != null)
			{
				if (DRDesignPlugIn != null)
					((DRDModeler.DRDPlugIn.DRDPlugIn)DRDesignPlugIn).AskCloseDetail(basic.DRDesignWr.UniqueId,
							delegate () { Wrapper.MainDataList.Remove(basic.DRDesignWr); });
			}
		}

		/// <summary>
		/// Derives a unique name from the trailing digits and changes the source wrapper's name, ID
		/// and results before CopyItemUpdateReference copies it. Example: "DRD12" reads the digits
		/// "12", keeps the base "DRD" and tries "DRD13", "DRD14" and so on until no design has that
		/// name.
		/// </summary>
		private void CopyDRDesignItem()
		{
			int itemIndex = myDRDesigns.ActualItemIndex();
			// A negative index means no item is selected, and nothing is copied.
			if (itemIndex >= 0)
			{
				MainDataWr src = Wrapper.MainDataList.GetItem(itemIndex) as MainDataWr;
				int copyAs = 0;
				string baseName = string.Empty;
				string digits = string.Empty;
				int i = 0;
				i = src.DRDesignName.Length - 1;
				for (; i > 0; i--)
				{
					char c = src.DRDesignName[i];
					if (!char.IsDigit(c))
						break;
					digits = digits + c.ToString();
				}
				StringBuilder stringBuilder = new StringBuilder();
				foreach (char item in digits.Reverse())
					stringBuilder.Append(item);
				if (stringBuilder.Length > 1)
				{
					bool parsed = int.TryParse(stringBuilder.ToString(), out copyAs);
				}

				baseName = src.DRDesignName.Substring(0, i + 1);
				string newName;
				do
				{
					copyAs++;
					newName = baseName + copyAs.ToString();
				}
				while (Wrapper.MainDataList.Items.Any(x => x.DRDesignName == newName));
				src.DRDesignName = newName;

				src.ResetId();
				src.HasResults = false;
				src.ResultsInvalid = true;
				src.Utilization = 0d;
				src.Reserve = 1d;

				int ret = Wrapper.MainDataList.CopyItemUpdateReference(src, null);
			}
		}

		/// <summary>
		/// A null list clears the results flag of every design and passes null on to the plug-in;
		/// otherwise only the listed designs, plus the actual one, are flagged.
		/// </summary>
		public void ActualDRDesignDeleteResult(List<Guid> selItemChanged)
		{
			if (this.myDRDesigns.ActualItem() != null)
				this.myDRDesigns.ActualItem().HasResults = false;

			foreach (var item in this.myDRDesigns.Items)
				if (selItemChanged == null || selItemChanged.Any(c => c == item.DRDesignWr.UniqueId))
					item.HasResults = false;

			((DRDModeler.DRDPlugIn.DRDPlugIn)DRDesignPlugIn).ClearResults(selItemChanged);
		}

		public bool MaterialsEditable()
		{
			return true;
		}

		/// <summary>
		/// Reuses the template's behavior object when a template is given. Otherwise new member
		/// data is created, the cover is set only when it is not NaN, and American code gets the
		/// anchor-plate bar end and ring stirrups. Returns whatever AddMemberData returns.
		/// </summary>
		public int AddNewMemberData(MemberDataWr src, double concreteCover, bool nameByCount)
		{
			DRDModeler.DRDPlugIn.MemberDataData mDataUV;

			if (src != null)
				mDataUV = src.Behavior;
			else
			{
				mDataUV = new MemberDataData();
				if (!Double.IsNaN(concreteCover))
					mDataUV.ConcreteCover = concreteCover;
				if (ProjectSetup.Behavior.CodeType == CodeType.American)
				{
					mDataUV.BarType = LongReinfEndType.Anchors_Base_plate;
					mDataUV.StirupType = StirrupEndType.Rings;
				}
			}

			return Wrapper.AddMemberData(mDataUV, nameByCount);
		}

		private void DeleteActualMemberDataItem()
		{
			MemberDataVM selectedMemberDataItem = myMemberDataList.ActualItem();
			if (selectedMemberDataItem != null)
				if (CanDeleteMemberDataItem(selectedMemberDataItem))
				{
					bool removed = Wrapper.MemberDataList.Remove(selectedMemberDataItem.Behavior);
				}
		}

		/// <summary>
		/// Asks the DAL for the design groups of the topology command and runs the group
		/// transformation only when at least one group comes back; then the callback is never
		/// called. An empty sketch shows a message and reports false, and a null topology reports
		/// false.
		/// </summary>
		public void TopologyGroup(string arg, MainEditorVM.WizardData wd, Action<bool> callback = null)
		{
			Action<TopologyDRDesign> onTopology = delegate (TopologyDRDesign topo)
			{
				if (topo != null)
				{
					if (topo.PageMemberSketchEmpty)
					{
						TopologyMessages.EmptySketch.Show(null);
						if (callback != null)
							callback(false);
					}
					else
						AddTopology(topo, wd,
								delegate (bool b)
								{
									if (callback != null)
										callback(b);
								}
							);
				}
				else if (callback != null)
				{
					callback(false);
				}
			};

			this.DRDesignDAL.GetDesignGroups(arg, delegate (TopologyDRDesignGroupe ret)
			{
				if (ret != null)
					if (ret.Items.Count > 0)
					{
						ret.TransFromDesignGroups(onTopology).Run();
					}
			});
		}

		/// <summary>
		/// Applies the wizard data to the project, ensures materials, and creates fresh member data
		/// when the topology carries its own, copying its cover, bar, stirrup, member type and LTB
		/// settings. The wizard materials are matched to project materials by name, with ID 0 when
		/// no match is found. The DAL then builds the plug-in data.
		/// </summary>
		private void AddTopology(DRDModeler.DRDPlugIn.TopologyDRDesign topo, MainEditorVM.WizardData wd, Action<bool> calback = null)
		{
			if (wd == null)
			{
				wd = new WizardData();
				wd.Code = ProjectSetup.Behavior.CodeType;
				wd.AnnexType = ProjectSetup.Behavior.AnnexType;
				wd.Name = ProjectSetup.Name;
				wd.Description = ProjectSetup.Description;
				wd.Material = new MaterialData();
				wd.Material.Mprl = MaterialDefaults.Concrete(wd.Code);
				wd.MaterialReinforcement = new MaterialData();
				wd.MaterialReinforcement.Mprl = MaterialDefaults.Reinforcement(wd.Code);
				wd.MaterialPrestress = new MaterialData();
				wd.MaterialPrestress.Mprl = MaterialDefaults.Prestress(wd.Code);
			}

			// wd.Material, MaterialReinforcement and MaterialPrestress are dereferenced below and
			// must be non-null. A wd created here gets default materials for the project code.
			ProjectSetup.Name = wd.Name;
			ProjectSetup.Description = wd.Description;

			InitializeAllMaterials(wd);

			bool addNew = topo.MemberData != null;
			int memberDataId = InitializeMemberData(wd.ConcreteCover, addNew);

			if (topo.MemberData != null)
			{
				MemberDataWr memberData = Wrapper.MemberDataList.GetById(memberDataId);
				memberData.ConcreteCover = topo.MemberData.ConcreteCover;
				memberData.ConcreteCover = topo.MemberData.ConcreteCover;
				memberData.ConcreteCoverAlphaPitch = topo.MemberData.ConcreteCoverAlphaPitch;
				memberData.ConcreteCoverLongPitch = topo.MemberData.ConcreteCoverLongPitch;
				memberData.ConcreteCoverShortPitch = topo.MemberData.ConcreteCoverShortPitch;
				memberData.ConcreteCoverStandartMeasured = topo.MemberData.ConcreteCoverStandartMeasured;
				memberData.BarType = topo.MemberData.BarType;
				memberData.StirupType = topo.MemberData.StirupType;
				memberData.BarDiameter = topo.MemberData.BarDiameter;
				memberData.StirrupDiameter = topo.MemberData.StirrupDiameter;
				memberData.MemberTypes = topo.MemberData.MemberTypes;
				memberData.LtbType = topo.MemberData.LtbType;
			}

			MaterialDiWrapper matConcrete = Wrapper.Materials.Items.FirstOrDefault(c => string.Equals(c.Mprl.Name, wd.Material.Mprl.Name));
			int matConcreteId = (matConcrete != null) ? matConcrete.Id : 0;
			MaterialDiWrapper matReinforcement = Wrapper.Materials.Items.FirstOrDefault(c => string.Equals(c.Mprl.Name, wd.MaterialReinforcement.Mprl.Name));
			int matReinforcementId = (matReinforcement != null) ? matReinforcement.Id : 0;
			MaterialDiWrapper matPrestress = Wrapper.Materials.Items.FirstOrDefault(c => string.Equals(c.Mprl.Name, wd.MaterialPrestress.Mprl.Name));
			int matPrestressId = (matPrestress != null) ? matPrestress.Id : 0;

			this.DRDesignDAL.CreateTopologyData(topo,
				Wrapper.DRDProjectSetup.MaterialData,
				Wrapper.DRDProjectSetup.MemberData,
				DefaultCheckSetup,
				wd.Code,
				matConcreteId,
				matReinforcementId,
				matPrestressId,
				delegate (DRDModeler.DRDPlugIn.DRDDataManagerData ret)
				{
					// When the design list is still empty, the item is parked in myIdleAddItem for
					// the next OnIdle and the callback reports true at once. Otherwise it is added
					// now and its plug-in data applied in AddDRD's beforeRefresh step.
					if (ret != null)
					{
						var mainData = NodeController.newMainData();
						mainData.Header = ret.Model.Header;
						if (wd != null)
						{
							mainData.DRDesignData.AnnexType = wd.AnnexType;
							mainData.DRDesignData.Description = wd.Description;
							mainData.DRDesignData.CodeType = wd.Code;
							mainData.DRDesignData.Author = wd.Author;
							mainData.DRDesignData.Description = wd.Description;
						}

						if (Wrapper.MainDataList.Count == 0)
						{
							this.myIdleAddItem = new Tuple<DRDModeler.Data.MainData, DRDModeler.DRDPlugIn.DRDDataManagerData>(mainData, ret);
							if (calback != null)
								calback(true);
						}
						else
						{
							AddDRD(mainData, delegate (MainDataWr nwr)
							{
								if (nwr != null)
								{
									bool b = this.Wrapper.SetDataFromDRD(nwr, ret);
									if (b)
										nwr.ClearResults();
									if (calback != null)
										calback(b);
								}
								else if (calback != null)
								{
									calback(false);
								}
							});
						}

					}
					else
					{
						// Without a result, the callback reports failure.
						if (calback != null)
							calback(false);
					}
				});
		}

		/// <summary>
		/// Wizard materials missing by name are added with IDs after the current highest ID: with a
		/// highest ID of 4, concrete gets 5, reinforcement 6 and, for ECEN only, prestress 7. Each
		/// also requests its library item for the wrapper. Default concrete, reinforcement, steel
		/// and (ECEN with wizard data) prestress are added only for types still missing. Finally
		/// the first material items become actual.
		/// </summary>
		private void InitializeAllMaterials(WizardData wd)
		{
			var matId = Wrapper.Materials.Items.Any() ? Wrapper.Materials.Items.Max(m => m.Id) : 0;

			if (wd != null)
			{
				if (!Wrapper.Materials.Items.Any(m => string.Equals(m.Mprl.Name, wd.Material.Mprl.Name)))
				{
					var mat = new MaterialDiWrapper(null);
					wd.Material.Mprl.Id = matId = matId + 1;
					mat.Update(wd.Material, 0, null, false);
					int concreteId = Wrapper.Materials.Add(mat, null);
					Guid libId = new Guid(MaterialLibraryIds.GetProcessorId(Wrapper.ProjectData.CodeType, MaterialType.Concrete));
					this.myService.GetLibItem(libId, delegate (LibItemData lib)
					{
						int added = Wrapper.AddMaterial(null, lib, MaterialType.Concrete, concreteId, MaterialPrefixes.Concrete);
					});
				}

				if (!Wrapper.Materials.Items.Any(m => string.Equals(m.Mprl.Name, wd.MaterialReinforcement.Mprl.Name)))
				{
					var mat = new MaterialDiWrapper(null);
					wd.MaterialReinforcement.Mprl.Id = matId = matId + 1;
					mat.Update(wd.MaterialReinforcement, 0, null, false);
					int reinforcementId = Wrapper.Materials.Add(mat, null);
					Guid libId = new Guid(MaterialLibraryIds.GetProcessorId(Wrapper.ProjectData.CodeType, MaterialType.Reinforcement));
					this.myService.GetLibItem(libId, delegate (LibItemData lib)
					{
						int added = Wrapper.AddMaterial(null, lib, MaterialType.Reinforcement, reinforcementId, MaterialPrefixes.Reinforcement);
					});
				}

				if (wd.Code == CodeType.ECEN)
				{
					if (!Wrapper.Materials.Items.Any(m => string.Equals(m.Mprl.Name, wd.MaterialPrestress.Mprl.Name)))
					{
						var mat = new MaterialDiWrapper(null);
						wd.MaterialPrestress.Mprl.Id = matId = matId + 1;
						mat.Update(wd.MaterialPrestress, 0, null, false);
						int prestressId = Wrapper.Materials.Add(mat, null);
						Guid libId = new Guid(MaterialLibraryIds.GetProcessorId(Wrapper.ProjectData.CodeType, MaterialType.Prestress));
						this.myService.GetLibItem(libId, delegate (LibItemData lib)
						{
							int added = Wrapper.AddMaterial(null, lib, MaterialType.Prestress, prestressId, MaterialPrefixes.Prestress);
						});
					}
				}
			}

			if (!this.Wrapper.HasConcreteMaterial())
			{
				Guid libId = new Guid(MaterialLibraryIds.GetProcessorId(Wrapper.ProjectData.CodeType, MaterialType.Concrete));
				this.myService.GetLibItem(libId, delegate (LibItemData lib)
				{
					Wrapper.AddDefaultConcrete(lib);
				});
			}

			if (!this.Wrapper.HasReinforcementMaterial())
			{
				Guid libId = new Guid(MaterialLibraryIds.GetProcessorId(Wrapper.ProjectData.CodeType, MaterialType.Reinforcement));
				this.myService.GetLibItem(libId, delegate (LibItemData lib)
				{
					Wrapper.AddDefaultReinforcement(lib);
				});
			}

			if (wd != null)
			{
				if (wd.Code == CodeType.ECEN)
				{
					if (!this.Wrapper.HasPrestressMaterial())
					{
						Guid libId = new Guid(MaterialLibraryIds.GetProcessorId(Wrapper.ProjectData.CodeType, MaterialType.Prestress));
						this.myService.GetLibItem(libId, delegate (LibItemData lib)
						{
							Wrapper.AddDefaultPrestress(lib);
						});
					}
				}
			}

			if (!this.Wrapper.HasSteelMaterial())
			{
				Guid libId = new Guid(MaterialLibraryIds.GetProcessorId(Wrapper.ProjectData.CodeType, MaterialType.Steel));
				this.myService.GetLibItem(libId, delegate (LibItemData lib)
				{
					Wrapper.AddDefaultSteel(lib);
				});
			}

			if (MaterialDRD.Items.Any())
			{
				DRDMaterialData.SetActualItem(DRDMaterialData.Items.FirstOrDefault());
				MaterialDRD.SetActualItem(MaterialDRD.Items.FirstOrDefault());
			}
		}

		/// <summary>
		/// Returns the ID of a newly added member data when the list is empty or addnew is set;
		/// otherwise returns the first existing ID without changing anything.
		/// </summary>
		private int InitializeMemberData(double concreteCover, bool addnew)
		{
			if (!this.Wrapper.MemberDataList.Items.Any() || addnew)
				return AddNewMemberData(null, concreteCover, true);
			else
				return this.Wrapper.MemberDataList.Ids.First();
		}

		#region Classes

		/// <summary>
		/// Carries wizard choices into topology and new-detail creation. Default gives ECEN code,
		/// no annex, default concrete, reinforcement and prestress, cover 0.02 and editable
		/// materials. Clone is MemberwiseClone, so a clone shares the MaterialData objects with the
		/// original.
		/// </summary>
		public class WizardData : ICloneable
		{
			public WizardData()
			{
			}

			public CodeType Code { get; set; }
			public AnnexType AnnexType { get; set; }

			public static WizardData Default
			{
				get
				{
					var item = new WizardData();
					item.Code = CodeType.ECEN;
					item.AnnexType = AnnexType.None;

					MaterialData concrete = new MaterialData();
					concrete.Mprl = MaterialDefaults.Concrete(CodeType.ECEN);
					item.Material = concrete;

					MaterialData reinforcement = new MaterialData();
					reinforcement.Mprl = MaterialDefaults.Reinforcement(CodeType.ECEN);
					item.MaterialReinforcement = reinforcement;

					MaterialData prestress = new MaterialData();
					prestress.Mprl = MaterialDefaults.Prestress(CodeType.ECEN);
					item.MaterialPrestress = prestress;

					item.ConcreteCover = 0.02;
					item.Name = null;
					item.Description = null;
					item.Author = null;
					item.IsMatEditable = true;

					return item;
				}
			}

			public MaterialData Material { get; set; }
			public MaterialData MaterialReinforcement { get; set; }
			public MaterialData MaterialPrestress { get; set; }
			public double ConcreteCover { get; set; }

			public string Name { get; set; }
			public string Description { get; set; }
			public string Author { get; set; }

			public bool IsMatEditable { get; set; }

			public object Clone()
			{
				return this.MemberwiseClone();
			}
		}
		#endregion
	}
}
