/*
 * Builds the equivalent-load document lines for the current tendon, keeps the load-balancing
 * settings and refreshes the view when they change, and hosts an external concrete-check plug-in
 * inside this view model's regions and ribbon. InitializePluginService must run before any plug-in
 * task is activated: it sets up the shared app data, the MPRL storage, the validation service and
 * the selection manager that ActivatePluginTask and SetSelectionToPlugin rely on.
 * ReleasePluginService undoes only what initialization created, using the destroy flags. The
 * fields pluginIsActive, pluginSelection and pluginList are shared by activation, deactivation,
 * selection and the ribbon callbacks. The internal-force checkbox properties drive a results
 * service provider through IsChecked, SetChecked and PrepareServisDocManStartCheck.
 */
using GALVENO.Analysis.BaseModule.Results.ResultServices;
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.CheckMember.Validator;
using CI.Common.Services.PostStressingTDLimiter.Interface;
using CI.DataModel;
using GALVENO.DocumentModel;
using GALVENO.DocumentModel.Common;
using GALVENO.Engineering.Common.Calculations;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.LibrariesPresentation;
using GALVENO.Loading.Service.Results;
using GALVENO.Loading.Service.Results.Group;
using GALVENO.LoggingModule;
using GALVENO.Models.SYNELIN.Tendon;
using GALVENO.Models.Structural.Geometry;
using GALVENO.Models.Structural.Tendon;
using GALVENO.Prestress.LoadAction;
using GALVENO.Prestress.PrestressCalculations;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.PresterssUI.Common.Configuration;
using GALVENO.PresterssUI.Service.Results.Document.DistributedLoad;
using GALVENO.Project;
using GALVENO.Project.GeometryModel;
using GALVENO.Results;
using CI.SceneDrw2D;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Prestress;
using GALVENO.Services.Prestress.Document.EquivalentLoad;
using GALVENO.SingleCheckProject;
using GALVENO.StructModel.ConstrainedStructure;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Document;
using GALVENO.UI.Common.Results.Checks;
using GALVENO.UI.Services.Prestress.Commands;
using GALVENO.UI.Services.Prestress.Common;
using GALVENO.UI.Services.Prestress.Detailing;
using GALVENO.UI.Services.Prestress.Document.DetailingReinforcement;
using GALVENO.UI.Services.Prestress.Document.Input.TendonInSlab;
using GALVENO.UI.Services.Prestress.Document.ResultLoss;
using GALVENO.UI.Services.Prestress.Document.ResultLoss.Diagram;
using GALVENO.UI.Services.Prestress.Document.ResultTable.Stress;
using GALVENO.UI.Services.Prestress.PrestressRecalculation;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;
using GALVENO.UI.Services.Prestress.ToolBar.Toolbar;
using GALVENO.UI.Services.Prestress.View;
using GALVENO.UI.Services.Prestress.View.Design;
using GALVENO.UI.Services.View.Design;
using GALVENO.UI.Settings.Project;
using SyneLin.ConcCalculationsDm.Results;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
	public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
	{
		/// <summary>
		/// Feeds the current design member, tendon and load-balancing settings into the static
		/// builder, taking the equivalent load from PrepareEquivalentLoadForDocument.
		/// </summary>
		private void PrepareDocumentForEquivalentLoads(out List<EquivalentConcentratedLoadSectionDocumentLine> linesConcentrated, out List<EquivalentDistributedLoadDocumentLine> linesDistributed)
		{
			PrepareDocumentForEquivalentLoadsStatic(PrepareEquivalentLoadForDocument(), ActualDesignMember, ActualTendon, LoadBalancingSett, out linesConcentrated, out linesDistributed);
		}

		/// <summary>
		/// Both output lists are created before any check, so callers get empty lists rather than
		/// null when the member or the load is missing. Loads are recalculated against the members,
		/// merged, optionally transformed and then numbered from 1, each list on its own.
		/// </summary>
		public static void PrepareDocumentForEquivalentLoadsStatic(ILoadCase equivalentLoad, IDesignMember actualDesignMember, ITendon actualTendon, LoadBalancingSettings loadBalancingSett, out List<EquivalentConcentratedLoadSectionDocumentLine> linesConcentrated, out List<EquivalentDistributedLoadDocumentLine> linesDistributed)
		{
			linesConcentrated = new List<EquivalentConcentratedLoadSectionDocumentLine>();
			linesDistributed = new List<EquivalentDistributedLoadDocumentLine>();

			// Evaluated before the null check, so it is null when no design member is set; the
			// early return below keeps it from being used in that case.
			IEnumerable<IMember1D> members = actualDesignMember?.Members.OfType<IMember1D>();

			if (actualDesignMember == null || equivalentLoad == null)
				return;
			IList<ILoadInPoint> loadInPointCalcZero = RecalculateToGravityAxis(equivalentLoad.LoadsInPoint, members);
			IList<ILoadOnLine> loadOnLineOnLineCalcZero = RecalculateToGravityAxis(equivalentLoad.LoadsOnLine, members);

			IEnumerable<ILoadOnLine> loadOnLine = new List<ILoadOnLine>();
			IEnumerable<ILoadInPoint> loasInPoint = new List<ILoadInPoint>();

			// Both merge factors are 1 and the second collection is empty, so the merge applies no
			// scaling and adds no loads of its own.
			LoadingItemFactoryEC factory = new LoadingItemFactoryEC(null);
			loadOnLine = loadOnLineOnLineCalcZero.MergeLoadsOnLine(1, loadOnLine, 1, factory);
			loasInPoint = loadInPointCalcZero.MergeLoadsInPoint(1, loasInPoint, 1, factory);

			//prepocet zatizeni na MRLOC to GCS pro charakteristickou hodnotu, analyza radsi pocita zatizeni efektu predpeti charakteristickou hodnotu
			if (loadBalancingSett.CoordSystem == LoadDirection.Local)
			{
				// Only the Local setting triggers the transform; with any other coordinate system
				// the merged loads are passed on unchanged.
				loadOnLine = Transform(loadOnLine, loadBalancingSett.CoordSystem, actualDesignMember.Members.OfType<IMember1D>(), factory);
				loasInPoint = Transform(loasInPoint, loadBalancingSett.CoordSystem, actualDesignMember.Members.OfType<IMember1D>(), factory);
			}

			DesignMemberWrapper memberWrapper = new DesignMemberWrapper(actualDesignMember);
			// The tendon is linked to each document line only for calculation loads; for every
			// other result type the lines carry null.
			var linkTendon = loadBalancingSett.ResultType == TendonGeneratedLoadType.CalculationLoad ? actualTendon : null;
			if (equivalentLoad != null)
			{
				int i = 1;
				foreach (var loadInPoint in loasInPoint)
				{
					// The carrying member is the first one whose elements reference the load's
					// item id, so the lookup depends on the recalculated loads keeping that id.
					var member1D = members.FirstOrDefault(w => w.Elements1D.Any(e => e.HasLoadInPointByLoadingId(loadInPoint.ItemId)));
					// The member's start (relative position 0) within the design member, scaled by
					// the design member length, gives an absolute distance. For example, relative
					// 0.25 on a 12 m member gives 3.
					double position = memberWrapper.GetRelativePosition(member1D, 0) * memberWrapper.Length;

					EquivalentConcentratedLoadSectionDocumentLine concentratedLoadDocLine = new EquivalentConcentratedLoadSectionDocumentLine(i++, loadInPoint, position, linkTendon);
					linesConcentrated.Add(concentratedLoadDocLine);
				}
				int j = 1;
				foreach (var loadOnMember in loadOnLine)
				{
					var member1D = members.FirstOrDefault(w => w.Elements1D.Any(e => e.HasLoadOnLineByLoadingId(loadOnMember.ItemId)));
					double position = memberWrapper.GetRelativePosition(member1D, 0) * memberWrapper.Length;

					EquivalentDistributedLoadDocumentLine distributedLoadDocLine = new EquivalentDistributedLoadDocumentLine(j++, loadOnMember, position, linkTendon);
					linesDistributed.Add(distributedLoadDocLine);
				}
			}
		}

		/// <summary>
		/// The settings are created lazily on first read, and the change handler is attached in the
		/// same step. Because the field is assigned only here, the handler is attached once.
		/// </summary>
		public LoadBalancingSettings LoadBalancingSett
		{
			get
			{
				if (loadBalancingSettings == null)
				{
					loadBalancingSettings = new LoadBalancingSettings();
					loadBalancingSettings.PropertyChanged += LoadBalancingSettings_PropertyChanged;
				}
				return loadBalancingSettings;
			}
		}

		private void LoadBalancingConstructor()
		{
		}

		private void RefreshDocumentLoadBalancing()
		{
			// The refresh happens only when the LoadBalancing view exists and is bound to a
			// TendonResultCollection; otherwise nothing is done.
			var gUserControl = GetDataView("LoadBalancing") as UserControl;
			if (gUserControl != null && gUserControl.DataContext is TendonResultCollection)
			{
				(gUserControl.DataContext as TendonResultCollection).RefreshDocumentLoadBalancing();
			}
		}

		/// <summary>
		/// A ResultType change refreshes the load-balancing document and then updates the view with
		/// results recalculated. Dx, TextDepiction and LoadType only affect the presentation, so
		/// the view is updated without refreshing results. Any other property also refreshes
		/// results.
		/// </summary>
		private void LoadBalancingSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			bool refreshResults = true;
			if (e.PropertyName == nameof(LoadBalancingSettings.ResultType))
			{
				RefreshDocumentLoadBalancing();
			}
			else if (e.PropertyName == nameof(LoadBalancingSettings.Dx) ||
				e.PropertyName == nameof(LoadBalancingSettings.TextDepiction) ||
				e.PropertyName == nameof(LoadBalancingSettings.LoadType))
			{
				refreshResults = false;
			}

			object[] param = { refreshResults };
			UpdateView(param);
		}
		/// <summary>
		/// Starts with no plug-in selection or configuration and with both destroy flags cleared,
		/// so a release before initialization tears nothing down.
		/// </summary>
		private void ReinforcementConstructor()
		{
			destroyMprlStorage = false;
			pluginSelection = null;
			serviceConfigurable = null;
			destroySharedAppData = false;
		}

		public bool PluginIsActive
		{
			get { return pluginIsActive; }
			internal set { pluginIsActive = value; }
		}

		/// <summary>
		/// Shared app data and MPRL storage are created only when absent, and the destroy flags
		/// record whether this instance created them. ServiceInputParam is registered under
		/// "default" with an externally controlled lifetime, so the container does not take over
		/// its disposal.
		/// </summary>
		internal void InitializePluginService()
		{
			// initialize shared app data
			destroySharedAppData = false;
			if (SyneLin.WsBase.SharedAppData.Container == null)
			{
				destroySharedAppData = true;
				SyneLin.WsBase.SharedAppData.Create(global::System.Windows.Application.Current, 1);
			}
			// register IServiceInputParam
			SyneLin.WsBase.SharedAppData.Container.RegisterInstance<IServiceInputParam>("default", Project.ServiceInputParam, new Unity.Lifetime.ExternallyControlledLifetimeManager());

			// initialize MPRL 
			destroyMprlStorage = false;
			if (SyneLin.WsLibCssService.MprlSimpleService.MprlStorage == null)
			{
				destroyMprlStorage = true;
				SyneLin.WsLibCssService.MprlSimpleService.InitializeDataStorage(global::SyneLin.MprlModel.StorageManager.StorageType.InMemory, null);
			}

			// result validation service
			if (Project.ServiceInputParam.ResultValidationService == null)
			{
				Project.ServiceInputParam.ResultValidationService = new TendonResultValidationService(this);
			}
			else if (Project.ServiceInputParam.ResultValidationService is TendonResultValidationService validationService && validationService.MainViewModel != this)
			{
				Project.ServiceInputParam.ResultValidationService = new TendonResultValidationService(this);
			}

			// register IItemSelectionsManager
			if (UnityContainer.IsRegistered<global::SyneLin.Common.PlugIn.IItemSelectionsManager>() == true)
			{
				pluginSelection = UnityContainer.Resolve<global::SyneLin.Common.PlugIn.IItemSelectionsManager>();
			}
			else
			{
				pluginSelection = new global::SyneLin.Common.PlugIn.ItemSelectionsManager();
				UnityContainer.RegisterInstance(pluginSelection);
			}

			var settings = new global::SyneLin.DesignMemberProperty.PlugIn.PlugInConcreteCheckSetting()
			{
				DisableCheckDefinitionInZonesDefinitions = true,
				DisableResultDetailWindow = true,
				DisableCheckActions = true
			};

			// Opens the service configuration with the listed modules given as assembly-qualified
			// names, and registers the project initializer service by type-name strings in the
			// callback.
			global::SyneLin.Common.ServiceConfigurable.Open(new string[] {"SyneLin.WsBase.DataProvider.ProjectInitializerModule,SyneLin.WsBaseCore",
				"PlugIn.ConcreteService.ConcreteModule,PlugIn.ConcreteService","GALVENO.UI.Services.Prestress.DxfTDModule,GALVENO.PrestressUI" }, serviceConfigurable =>
				{
					serviceConfigurable.RegisterModelService(
							"SyneLin.WsDataProvider.ProjectInitializer.ProjectInitializerService",
							"SyneLin.WsDataProvider.ProjectInitializer.IProjectInitializerService",
							new Unity.Lifetime.ExternallyControlledLifetimeManager());
				});

			// ReleasePluginService removes this handler again, and ActivatePluginTask later reads
			// the plug-in's views to fill the regions.
			concretePlugin.OnChangeVisibleDetailView += concretePlugin_OnChangeVisibleDetailView;

			// register data from manager to plug-in
			pluginSelection.ActualPlugIn = concretePlugin;

		}

        /// <summary>
        /// The second pane of the data table is switched only when the plug-in has a detail view
        /// and the table's current state differs from the requested one. The table is released
        /// first, then refilled with the data view and either the detail view or null.
        /// </summary>
        private void concretePlugin_OnChangeVisibleDetailView(SyneLin.Common.PlugIn.IPlugIn sender, bool visible)
        {
	        SyneLin.Controls.Table1x2H table = regionManager.Regions["DataRegion"].GetView("PluginDataView") as SyneLin.Controls.Table1x2H;
	        if (sender.DetailView != null && table.IsTwo != visible)
	        {
		        table.Release();
		        table.SetContent(sender.DataView, visible ? sender.DetailView : null);
	        }
        }

        /// <summary>
        /// Teardown runs in reverse of initialization. MPRL storage and shared app data are
        /// released only when this instance created them, and the flags are cleared so a second
        /// call does nothing.
        /// </summary>
        internal void ReleasePluginService()
		{
			if (concretePlugin != null)
			{
				concretePlugin.OnChangeVisibleDetailView -= concretePlugin_OnChangeVisibleDetailView;
			}

			if (pluginSelection != null)
			{
				pluginSelection.ActualPlugIn = null;
			}
			pluginSelection = null;

			if (destroyMprlStorage == true)
			{
				destroyMprlStorage = false;
				if (SyneLin.WsLibCssService.MprlSimpleService.MprlStorage != null)
				{
					SyneLin.WsLibCssService.MprlSimpleService.ReleaseDataStorage();
				}
			}
			if (destroySharedAppData == true)
			{
				SyneLin.WsBase.SharedAppData.Release();
				destroySharedAppData = false;
			}
		}

		internal void ActivateReinforcementTask()
		{
			ActivatePluginTask(reinforcementTask);
		}

		/// <summary>
		/// There are three paths. If the same task is already active, only the selection is
		/// refreshed. If the design member is invalid, a message scene is shown and the data view
		/// is cleared. Otherwise the plug-in views are placed into the regions and the task is
		/// started. A missing plug-in makes this a no-op.
		/// </summary>
		internal void ActivatePluginTask(string taskName)
		{
			if (concretePlugin == null)
			{
				return;
			}
			if (pluginIsActive == true && concretePlugin.ActualTask != null &&
				concretePlugin.ActualTask.ID == taskName)
			{
				// The selected item is read before and after pushing the current selection, to
				// detect whether the plug-in now points at another check member.
				global::SyneLin.Common.PlugIn.ModelItemIdentifier oldItem = null;
				pluginSelection.GetActualItem(itm => oldItem = itm, concretePlugin);

				//set selection to plugin
				SetSelectionToPlugin();

				global::SyneLin.Common.PlugIn.ModelItemIdentifier newItem = null;
				pluginSelection.GetActualItem(itm => newItem = itm, concretePlugin);

				// Setting the task to null and back forces the plug-in to reload the task. This
				// happens when either item is unknown or their ids differ.
				if (oldItem == null || newItem == null || oldItem.Id != newItem.Id)
				{
					var actualTask = concretePlugin.ActualTask;
					concretePlugin.ActualTask = null;
					concretePlugin.ActualTask = actualTask;
				}

				return;
			}

			// check valid design member
			if (DesignMembers == null || DesignMembers.ActualDesignMember == null || DesignMembers.ActualDesignMember.CheckMember == null ||
				!PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, DesignMembers.ActualDesignMember.DesignMember) ||
				!DesignMembers.ActualDesignMember.IsValidForCheck)
			{
				var sceneControl = regionManager.Regions["MainRegion"].GetView("View2D") as CI.ControlLibraryWpf.SceneControl2D;
				regionManager.Regions["MainRegion"].Activate(sceneControl);

				Scene2D scene2D = new Scene2D();

				AddNoValidDesignMemberMessage(scene2D);

				sceneControl.UpdateScene(scene2D, true);
				var gUserControl = GetDataView("Default") as UserControl;
				if (gUserControl != null)
				{
					gUserControl.DataContext = null;
					regionManager.Regions["DataRegion"].Activate(gUserControl);
				}
				return;
			}

			// Subscribed on each full activation and removed in DeactivatePluginTask, so there is
			// one subscription per active period.
			concretePlugin.OnVisibleRibbonGroup += OnVisibleRibbonGroup;


			SetPluginDataCollection();

			// The flag must be set before SetSelectionToPlugin at the end, because that method
			// returns early while the plug-in is inactive.
			pluginIsActive = true;
			OnPropertyChanged("PluginIsActive");


			var region = regionManager.Regions["MainRegion"];
			var uiElement = region.GetView("PluginMainView");
			region.Activate(uiElement);
			var gControl = uiElement as ContentControl;
			// The content is reassigned only when it differs, so an already hosted main view is
			// not detached and reattached.
			if (gControl.Content != concretePlugin.MainView)
			{
				gControl.Content = concretePlugin.MainView;
			}

			var regionData = regionManager.Regions["DataRegion"];
			var uiElementData = regionData.GetView("PluginDataView");
			regionData.Activate(uiElementData);
			var gControlData = uiElementData as SyneLin.Controls.Table1x2H;
			gControlData.SetContent(concretePlugin.DataView, concretePlugin.DetailView);

			(regionManager.Regions["DataRegion"] as AvalonDockRegion).Show();
			// navazani a aktivace Tasku v plug-inu
			concretePlugin.ActualTask = concretePlugin.Tasks.FirstOrDefault(t => t.ID == taskName);

			SetSelectionToPlugin();
		}

		internal void DeactivateReinforcementTask()
		{
			DeactivatePluginTask();
		}

		/// <summary>
		/// This is a no-op without a plug-in or when no task is active. Otherwise it clears the
		/// task, commits pending validation changes, unsubscribes the ribbon callback, empties the
		/// main view, releases the data table and clears the active flag.
		/// </summary>
		internal void DeactivatePluginTask()
		{

			if (concretePlugin == null)
			{
				return;
			}
			if (pluginIsActive != true)
			{
				return;
			}

			concretePlugin.ActualTask = null;
			if (Project.ServiceInputParam.ResultValidationService != null)
			{
				Project.ServiceInputParam.ResultValidationService.CommitChanges();
			}
			concretePlugin.OnVisibleRibbonGroup -= OnVisibleRibbonGroup;


			var region = regionManager.Regions["MainRegion"];
			var uiElement = region.GetView("PluginMainView");
			region.Deactivate(uiElement);
			(uiElement as ContentControl).Content = null;

			// data detail
			var regionData = regionManager.Regions["DataRegion"];
			var uiElementData = regionData.GetView("PluginDataView");
			(uiElementData as SyneLin.Controls.Table1x2H).Release();

			pluginIsActive = false;
			OnPropertyChanged("PluginIsActive");
		}

		/// <summary>
		/// Dropping the cached list makes the next SetPluginDataCollection rebuild it from the
		/// current design members.
		/// </summary>
		internal void ResetPluginDataCollection()
		{
			if (pluginList != null)
			{
				pluginList.Clear();
				pluginList = null;
			}
		}

		/// <summary>
		/// The identifier list is built once and cached until ResetPluginDataCollection. Each
		/// design member maps to its existing check member, or to a newly created compound check
		/// member that is named after it and announced to the model. The list is then handed to the
		/// selection manager.
		/// </summary>
		internal void SetPluginDataCollection()
		{
			if (container.IsRegistered<global::SyneLin.Common.PlugIn.IItemSelectionsManager>() == false)
			{
				return;
			}

			if (pluginList == null)
			{
				pluginList = new List<SyneLin.Common.PlugIn.ModelItemIdentifier>();
				foreach (var item in DesignMembers)
				{
					ICheckMember checkMemberIndependent = StructuralModelTools.MemberDesignGroupTools.GetCheckMember(Project.StructuralModel, item.DesignMember);

					if (checkMemberIndependent == null)
					{
						// A check member created here is added to the structural model through
						// ModelChanges, so later calls find it through GetCheckMember instead of
						// creating another.
						checkMemberIndependent = Project.StructuralModel.CheckStructMemberFactory.CreateCompoundCheckMember1D(new SameDesignMember1DValidator(true, true));
						(checkMemberIndependent as ICompoundCheckMember1D).AddMember(item.DesignMember, Project.StructuralModel.ContainerStorage);
						checkMemberIndependent.Name = item.Name;
						Project.StructuralModel.ModelChanges.NotifyItemAdd(checkMemberIndependent);
						// Creating the check member for the current design member changes what the
						// slice, RCS, deflection and stress commands can do, so their CanExecute
						// state is re-evaluated.
						if (item == DesignMembers.ActualDesignMember)
						{
							SliceCommand.RaiseCanExecuteChanged();
							RcsCommand.RaiseCanExecuteChanged();
							DeflectionCommand.RaiseCanExecuteChanged();
							StressCommand.RaiseCanExecuteChanged();
						}
					}

					if (checkMemberIndependent != null)
					{
						// This container type string must match the one in SetSelectionToPlugin,
						// so that selected items can be found in this collection.
						pluginList.Add(new global::SyneLin.Common.PlugIn.ModelItemIdentifier() { ContainerType = "GALVENO.StructModel.Structure.ICheckMember, CI.BasicTypes", Id = checkMemberIndependent.Id });
					}
				}
			}

			container.Resolve<global::SyneLin.Common.PlugIn.IItemSelectionsManager>().CollectionItems = pluginList;
		}

		/// <summary>
		/// Ribbon groups are dispatched by the active task ID; without a task, or for any other ID,
		/// nothing happens.
		/// </summary>
		private void OnVisibleRibbonGroup(SyneLin.Common.PlugIn.IPlugIn sender, IEnumerable<Control> groups)
		{
			if (sender == null || sender.ActualTask == null)
			{
				return;
			}
			if (sender.ActualTask.ID == reinforcementTask)
			{
				OnVisibleReinforcementRibbonGroup(sender, groups);
			}
			else if (sender.ActualTask.ID == deflectionTask)
			{
				OnVisibleDeflectionRibbonGroup(sender, groups);
			}
			else if (sender.ActualTask.ID == resultsTask)
			{
				OnVisibleCheckResultsRibbonGroup(sender, groups);
			}
		}

		private void OnVisibleReinforcementRibbonGroup(SyneLin.Common.PlugIn.IPlugIn sender, IEnumerable<Control> groups)
		{
			// Every group except "settingGroup" is removed from the tab before the plug-in's
			// groups are added.
			Fluent.RibbonTabItem HomeReinforcementTabItem = tabs.FirstOrDefault(t => t != null && t.Name == TabItemName.HomeReinforcement.ToString());
			List<Fluent.RibbonGroupBox> ribbonGroupBoxToRemove = HomeReinforcementTabItem.Groups.ToList();

			// ReduceOrder is cleared first and rebuilt only when at least one group was added.
			HomeReinforcementTabItem.ReduceOrder = string.Empty;
			foreach (var controlBase in ribbonGroupBoxToRemove)
			{
				if (controlBase.Name == "settingGroup")
					continue;
				HomeReinforcementTabItem.Groups.Remove(controlBase);
			}

			List<string> controlCollection = new List<string>();

			int cnt = 0;
			if (groups != null)
			{
				foreach (var group in groups)
				{
					// These plug-in groups are skipped and never shown on the tab.
					if (group.Name == "undoGroup" ||
						group.Name == "actionGroup" ||
						group.Name == "detailingExtremeGroup" ||
						group.Name == "recalGroup")
						continue;

					if (group is Fluent.RibbonGroupBox)
					{
						// The type name is read before renaming. Each accepted group is renamed
						// PluginGroup plus the running count, so names stay unique on the tab.
						bool isViewSettingGroup = group.GetType().Name == "ViewSettingsGroup";
						group.Uid = "PluginGroup" + cnt.ToString();
						group.Name = group.Uid;
						// Listing each name three times lets Fluent shrink that group by one more
						// size step per entry when the window narrows.
						for (int i = 0; i < 3; i++)
						{
							controlCollection.Add(group.Name);
						}
						HomeReinforcementTabItem.Groups.Add(group as Fluent.RibbonGroupBox);
						cnt++;

						// A CalculationGroup is inserted right after the view settings group, and
						// it also consumes a count. If the view settings group becomes
						// PluginGroup0, the next plug-in group is PluginGroup2.
						if (isViewSettingGroup)
						{
							CalculationGroup calculationGroup = new CalculationGroup();
							calculationGroup.Name = "CalculationGroup";
							for (int i = 0; i < 3; i++)
							{
								controlCollection.Add(calculationGroup.Name);
							}
							HomeReinforcementTabItem.Groups.Add(calculationGroup);
							cnt++;
						}
					}
				}
				// Whenever a group collection is supplied, even an empty one, a ModelerGroup is
				// appended last, so cnt is then at least 1.
				var calcGroup = new ModelerGroup();
				calcGroup.Name = "ModelerGroup";
				for (int i = 0; i < 3; i++)
				{
					controlCollection.Add(calcGroup.Name);
				}
				HomeReinforcementTabItem.Groups.Add(calcGroup);
				cnt++;
			}
			if (cnt > 0)
			{
				HomeReinforcementTabItem.Visibility = Visibility.Visible;
				string reduceOrder = string.Join(",", controlCollection);
				HomeReinforcementTabItem.ReduceOrder = reduceOrder;

				// Walks up the visual tree to the first Fluent.Ribbon ancestor to select the tab;
				// when none is found, the tab is made visible but not selected.
				DependencyObject parent = HomeReinforcementTabItem;
				Fluent.Ribbon ribbon = null; ;
				while (parent != null)
				{
					parent = VisualTreeHelper.GetParent(parent);
					var parentAsRibbon = parent as Fluent.Ribbon;
					if (parentAsRibbon != null)
					{
						ribbon = parentAsRibbon;
						parent = null;
					}
				}
				if (ribbon == null)
				{
					return;
				}
				ribbon.SelectedTabItem = HomeReinforcementTabItem;
			}
		}

		/// <summary>
		/// Pushes the current design member's check member to the plug-in. It does nothing while
		/// the plug-in is inactive, without a selection manager, or without a check member.
		/// </summary>
		internal void SetSelectionToPlugin()
		{
			if (PluginIsActive == false)
			{
				return;
			}
			if (pluginSelection == null)
			{
				return;
			}
			if (DesignMembers == null || DesignMembers.ActualDesignMember == null || DesignMembers.ActualDesignMember.CheckMember == null)
			{
				return;
			}
			pluginSelection.SetActualItem(new global::SyneLin.Common.PlugIn.ModelItemIdentifier()
			{
				ContainerType = "GALVENO.StructModel.Structure.ICheckMember, CI.BasicTypes",
				Id = DesignMembers.ActualDesignMember.CheckMember.Id
			}, concretePlugin);
		}
		#region Document Result


		/// <summary>
		/// The command parameters are ignored; this only starts the reinforcement task.
		/// </summary>
		private void DoReinforcement(object[] p)
		{
			ActivateReinforcementTask();
		}


		#endregion

		#region Internal Forces Checkbox
		/// <summary>
		/// Returns true when no result class provider exists. Otherwise the service is initialized
		/// for the command with an empty selection and no check result storage, and is then asked
		/// for the check state.
		/// </summary>
		private bool IsChecked(object obj)
		{
			if (resultClassProvider == null)
				return true;

			string command = obj.ToString();

			List<IModelItem> designMemberList = new List<IModelItem>();

			ServiceProviderBase sr = GetServiceAccToName("Member1DInternalForces");
			ICheckResultStorage checkResultStorageLocal = null;

			IResultsServiceSettings settings = new ResultsServiceSettings()
			{
				StructuralModel = Project.StructuralModel,
				CheckResultStorage = checkResultStorageLocal,
				ServiceInputParam = Project.ServiceInputParam,
				SystemLengthProvider = systemLengthProvider,
				CheckResultsSettings = CheckResultsSettings.ECCheck
			};

			sr.InitData(resultsSettingsGlobal, command, settings);
			sr.SetSelection(resultClassProvider, designMemberList);
			return sr.IsChecked(Project.StructuralModel, command);
		}

		private void SetChecked(object obj)
		{

			string command = obj.ToString();
			List<IModelItem> designMemberList = new List<IModelItem>();

			ServiceProviderBase sr = GetServiceAccToName("Member1DInternalForces");
			// On the first call only, the service is seeded with an empty selection.
			// PrepareServisDocManStartCheck then sets the real selection.
			if (!isResultsSeviceLoaded)
			{
				isResultsSeviceLoaded = true;
				sr.SetSelection(resultClassProvider, designMemberList);
			}

			sr.SetChecked(Project.StructuralModel, obj.ToString());
			PrepareServisDocManStartCheck(command, sr, "ActualMember");
		}

		/// <summary>
		/// Works out the sign factors for internal-force presentation from the first member's
		/// orientation and the modeler's default z-axis direction. It then applies the factors,
		/// initializes the provider and starts the check.
		/// </summary>
		private void PrepareServisDocManStartCheck(object parameter, ServiceProviderBase serviceProvider, string selection)
		{
			if (parameter == null)
				return;

			string command = parameter.ToString();
			var designMemberList = GetSelectedItems(selection);

			bool reverseAxisZ = false;
			if (designMemberList.Any() && designMemberList[0] is IMember1D member)
			{
				var element = member.Elements1D[0];
				IPresentationAttribute rotAttribute = (element as IMemberAttributes).GetAttribute<IPresentationAttribute>();
				if (rotAttribute != null && Math.Sign(Math.Cos(rotAttribute.CssRotation)) < 0)
					reverseAxisZ = true;

				// The value used below comes from the centroidal LCS at position 0: it is true
				// when the member's local z axis, mapped to global coordinates, points downward.
				var transformationMatrix = element.GetCentroidalLcsOnPosition(0);
				var zAxisUp = new CI.Geometry3D.Vector3D(0, 0, 1);
				reverseAxisZ = transformationMatrix.TransformToGCS(zAxisUp).DirectionZ.IsLesser(0);
			}

			var axisZOrientation = Project.Modeler.DefaultLocalZAxisOrientation();

			// For an IdeaController modeler the factors are Y = -1 and Z = 1. Otherwise both are
			// -1 when exactly one of these holds: the axis is reversed, or the default orientation
			// is downward as gravity load. For example, a non-reversed member with a downward
			// default gives -1 and -1.
			int orientationZFact = 1, orientationYFact = 1;
			if (Project.Modeler is IdeaController)
				orientationYFact = -1;
			else if (reverseAxisZ)
			{
				if (axisZOrientation == ZAxisOrientation.DownwardsZAxisAsGravityLoad)
				{
					orientationYFact = 1;
					orientationZFact = 1;
				}
				else
				{
					orientationYFact = -1;
					orientationZFact = -1;
				}

			}
			else
			{
				if (axisZOrientation == ZAxisOrientation.DownwardsZAxisAsGravityLoad)
				{
					orientationYFact = -1;
					orientationZFact = -1;
				}
				else
				{
					orientationYFact = 1;
					orientationZFact = 1;
				}
			}

			// N and Mx always keep factor 1; Vy and Vz take the Z factor, while My and Mz take the
			// Y factor.
			serviceProvider.SetMultiple(Project.StructuralModel, "Member1DInternalForces.N", 1.0);
			serviceProvider.SetMultiple(Project.StructuralModel, "Member1DInternalForces.Vy", 1.0 * orientationZFact);
			serviceProvider.SetMultiple(Project.StructuralModel, "Member1DInternalForces.Vz", 1.0 * orientationZFact);
			serviceProvider.SetMultiple(Project.StructuralModel, "Member1DInternalForces.Mx", 1.0);
			serviceProvider.SetMultiple(Project.StructuralModel, "Member1DInternalForces.My", 1.0 * orientationYFact);
			serviceProvider.SetMultiple(Project.StructuralModel, "Member1DInternalForces.Mz", 1.0 * orientationYFact);

			IResultsServiceSettings settings = new ResultsServiceSettings()
			{
				StructuralModel = Project.StructuralModel,
				ServiceInputParam = Project.ServiceInputParam,
				SystemLengthProvider = systemLengthProvider
			};

			// Settings and selection are set and the results settings updated before StartCheck,
			// so the check runs on the current member selection.
			serviceProvider.InitData(resultsSettingsGlobal, command, settings);
			serviceProvider.SetSelection(resultClassProvider, designMemberList);
			serviceProvider.UpdateResultsSettings(Project.StructuralModel, command);

			serviceProvider.StartCheck();
		}

		/// <summary>
		/// The action name is not used. The list holds every member of the current design member,
		/// or is empty when there is none.
		/// </summary>
		private IList<IModelItem> GetSelectedItems(string nameAction)
		{
			IList<IModelItem> list = new List<IModelItem>();

			if (ActualDesignMember == null)
				return list;

			foreach (var item in ActualDesignMember.Members)
			{
				list.Add(item);
			}

			return list;
		}

		private ServiceProviderBase GetServiceAccToName(string command)
		{
			if (command == null)
				return null;

			// Only the first dot-separated segment decides: both internal-force and deformation
			// commands map to the same results provider, and any other name maps to null.
			string[] arr = command.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
			if (arr[0] == "Member1DInternalForces"
				|| arr[0] == "Member1DDeformationAction")
				return serviceProviderResults;

			return null;
		}

		/// <summary>
		/// The setters ignore the assigned value: each one toggles the component through
		/// SetChecked, switches the main view to beam internal forces and raises the change, so the
		/// getter re-reads the service state.
		/// </summary>
		public bool NIsChecked
		{
			get { return IsChecked("Member1DInternalForces.N"); }
			set
			{
				SetChecked("Member1DInternalForces.N");
				SwitchMainView(NavigatorCommands.BeamInternalForces);
				OnPropertyChanged("NIsChecked");
			}
		}

		public bool VyIsChecked
		{
			get { return IsChecked("Member1DInternalForces.Vy"); }
			set
			{
				SetChecked("Member1DInternalForces.Vy");
				SwitchMainView(NavigatorCommands.BeamInternalForces);
				OnPropertyChanged("VyIsChecked");
			}
		}

		public bool VzIsChecked
		{
			get { return IsChecked("Member1DInternalForces.Vz"); }
			set
			{
				SetChecked("Member1DInternalForces.Vz");
				SwitchMainView(NavigatorCommands.BeamInternalForces);
				OnPropertyChanged("VzIsChecked");
			}
		}


		public bool MyIsChecked
		{
			get { return IsChecked("Member1DInternalForces.My"); }
			set
			{
				SetChecked("Member1DInternalForces.My");
				SwitchMainView(NavigatorCommands.BeamInternalForces);
				OnPropertyChanged("MyIsChecked");
			}
		}

		#endregion
	}
}
