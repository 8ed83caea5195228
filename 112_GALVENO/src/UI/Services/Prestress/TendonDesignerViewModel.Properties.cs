/*
 * Part of the tendon designer view model that exposes the current project, the commands and the
 * lazily created sub-view-models, and derives code-dependent texts, flag images and button
 * visibilities from the project's design code and modeler functionality. It also rebuilds the
 * check results ribbon tab from groups a plug-in supplies. It builds, detaches and resets the
 * cached single check project that holds section results. Most getters read Project without a null
 * test, so they need Project to be assigned first; Project's setter passes each new project on to
 * the stage result provider and the observer.
 */
using CI.Common;
using CI.Common.CalculationControl;
using CI.Common.CheckMember;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using CI.ProjectData;
using GALVENO.ServiceTypes;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations.SIA;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;
using Fluent;
using SyneLin.Common.PlugIn;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GALVENO.UI.Services.Prestress
{
	public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
	{
		/// <summary>
		/// The fatigue flag is read only when the code-dependent data is the Eurocode kind; a
		/// missing project, missing project data or any other kind of code-dependent data gives
		/// false.
		/// </summary>
		private bool FatigueCheck()
		{
			if (Project != null && Project.ProjectData != null)
			{
				if (Project.ProjectData.CodeDependentData is IProjectDataEc projectDataEc)
				{
					return projectDataEc.FatigueCheck;
				}
			}

			return false;
		}

		/// <summary>
		/// Rebuilds the "HomeCheckResults" tab: every group but "settingGroup" is removed, the
		/// accepted plug-in groups are appended under new names with extra groups inserted after a
		/// view-settings group, a ModelerGroup goes last, and then the reduce order is written and
		/// the tab is selected in its ribbon.
		/// </summary>
		private void OnVisibleCheckResultsRibbonGroup(IPlugIn sender, IEnumerable<Control> groups)
		{

			// The steps below need a tab of this name to exist in tabs.
			RibbonTabItem CheckResutlsTabs = tabs.FirstOrDefault(t => t != null && t.Name == "HomeCheckResults");

			// ToList takes a snapshot, so removing from Groups inside the loop does not change the
			// collection being enumerated; ReduceOrder is cleared so it names none of the removed
			// groups while the tab is rebuilt.
			var remove1 = CheckResutlsTabs.Groups.Cast<RibbonGroupBox>().ToList();
			CheckResutlsTabs.ReduceOrder = string.Empty;
			foreach (RibbonGroupBox r1 in remove1)
			{
				// Only the settings group survives, so it stays in front of everything appended
				// below.
				if (r1.Name != "settingGroup")
				{
					CheckResutlsTabs.Groups.Remove(r1);
				}
			}

			var order = new List<string>();
			int count = 0;
			if (groups != null)
			{
				foreach (var r in groups)
				{

					// Groups with these names, and any control that is not a RibbonGroupBox, are
					// skipped: they are not put on this tab and take no index.
					if (r.Name != "undoGroup" &&
						r.Name != "actionGroup" &&
						r.Name != "detailingExtremeGroup" &&
						r.Name != "recalGroup" &&
						r.Name != "reportGroup" &&
						r is RibbonGroupBox)
					{
						// Both flags compare the runtime type name with ViewSettingsGroup, so a
						// view-settings group is followed first by a CalculationGroup and then by
						// a CheckGroup.
						bool isVVS = r.GetType().Name == nameof(ViewSettingsGroup);
						bool isVS = r.GetType().Name == nameof(ViewSettingsGroup);
						// The index comes from count, which also grows for inserted groups: if the
						// first accepted group is a view-settings group it becomes "PluginGroup0",
						// the two inserted groups raise count to 3, and the next accepted group
						// becomes "PluginGroup3".
						r.Uid = "PluginGroup" + count;
						r.Name = r.Uid;
						// Listing a name three times in Fluent's ReduceOrder lets the ribbon
						// shrink that group by up to three steps as the window narrows.
						for (int i = 0; i < 3; i++)
						{
							order.Add(r.Name);
						}

						CheckResutlsTabs.Groups.Add(r as RibbonGroupBox);
						count++;

						if (isVVS)
						{
							CalculationGroup calculationGroup = new CalculationGroup();
							calculationGroup.Name = "CalculationGroup";

							for (int i = 0; i < 3; i++)
							{
								order.Add(calculationGroup.Name);
							}

							CheckResutlsTabs.Groups.Add(calculationGroup);
							count++;
						}

						if (isVS)
						{
							CheckGroup calculationGroup = new CheckGroup();
							calculationGroup.Name = "CheckGroup";

							// On this tab the check group shows the actual-check controls and
							// collapses the check-all control.
							calculationGroup.VisibilityCheckActual = Visibility.Visible;
							calculationGroup.VisibilityCheckActualHidden = Visibility.Visible;
							calculationGroup.VisibilityCheckAll = Visibility.Collapsed;

							for (int i = 0; i < 3; i++)
							{
								order.Add(calculationGroup.Name);
							}

							CheckResutlsTabs.Groups.Add(calculationGroup);
							count++;
						}


					}
				}

				// The modeler group is appended whenever groups is non-null, even if no plug-in
				// group passed the filter, so count is at least 1 in that case and the tab becomes
				// visible.
				ModelerGroup ModelerGroup2 = new ModelerGroup();
				ModelerGroup2.Name = "ModelerGroup";

				for (int i = 0; i < 3; i++)
				{
					order.Add(ModelerGroup2.Name);
				}

				CheckResutlsTabs.Groups.Add(ModelerGroup2);
				count++;
			}

			// count stays 0 only when groups is null; the tab then keeps its visibility and the
			// empty ReduceOrder.
			if (count > 0)
			{
				CheckResutlsTabs.Visibility = Visibility.Visible;

				string txt = string.Join(",", order);
				CheckResutlsTabs.ReduceOrder = txt;

				// Walks up the visual tree until a Fluent.Ribbon ancestor is found; setting
				// parentObject1 to null ends the loop at the match, and if no ribbon is above the
				// tab the walk ends at the root and selection is skipped.
				DependencyObject parentObject1 = CheckResutlsTabs;
				Fluent.Ribbon ribbon1 = null;
				while (parentObject1 != null)
				{
					parentObject1 = VisualTreeHelper.GetParent(parentObject1);
					if (parentObject1 is Fluent.Ribbon)
					{
						ribbon1 = parentObject1 as Fluent.Ribbon;
						parentObject1 = null;
					}
				}
				if (ribbon1 == null)
					return;
				ribbon1.SelectedTabItem = CheckResutlsTabs;
			}
		}

		/// <summary>
		/// method for calling calculation
		/// </summary>
		/// <param name="rcsProject"></param>

		[Obsolete]
		private void RunLongTermLosses(SingleCheckProject rcsProject)
		{

			// ModelCreatorFactory is for building section model
			IModelCreatorFactory modelCreatorFactory = null;

			// calculation services
			IConcSectionCalcService calcService = null;

			// build specific calculators and build factory for ConcreteSetup
			switch (Project.StructuralModel.DesignCode)
			{
				// The design code picks a matching pair: a section model factory built from the
				// ConcreteSetup and a long-term losses controller, Ec2 for EN and SIA for SIA; any
				// other code throws before the status or UI is touched.
				case CountryCode.EN:
					{
						modelCreatorFactory = new GALVENO.Services.Concrete.SectionModel.Ec2.ModelCreatorFactoryECEN(rcsProject.ConcreteSetup);
						calcService = new GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.CalculationControllerLongTermLossesEc2();
					}
					break;
				case CountryCode.SIA:
					{
						modelCreatorFactory = new GALVENO.Services.Concrete.SectionModel.SIA.ModelCreatorFactorySIA(rcsProject.ConcreteSetup);
						calcService = new CalculationControllerLongTermLossesSIA();
					}
					break;
				default:
					throw new NotImplementedException("No expected design code for ModelCreatorFactory creation");
			}

			// 2. build specific FactoryForModels for ReinforcedSectModelFactory
			ReinforcedSectModelFactory reinforcedSectModelFactory = new ReinforcedSectModelFactory(modelCreatorFactory, new ReinforcedSectModelCache());

			// 3. build specific calclator (ICalculatorProvider) containing section builder (created from ConcreteSetup) and projectData (projectDataConcrete, projectPrestress, osloadingata)
			// CalculatorProvider provides calculator and stateServicesProvider/ResultsServicesProvider(storages to which are results writen)
			CalculatorManager calculatorProvider = new CalculatorManager(rcsProject.ConcreteSetup, rcsProject.ProjectDataConcrete, rcsProject.ProjectData, reinforcedSectModelFactory);

			// 4. build calculations (they are common now - same for LT-losses and singlecheckproject

			// select sections
			SectionSelection sectionSelection = new SectionSelection(rcsProject.ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values, null);

			// 5. connect LT 
			CalulationStatusImpl calcStatus = this.lazycalcStatus.Value;
			// The shared status object is reset before this run and given to the status bar
			// progress item, so the bar shows this run's progress; the lookups need the
			// "StatusBarRegion" main view and its named children to exist.
			calcStatus.Reset();
			calcStatus.CalculationChanged += CalculationChanged;
			var mainStatusBar = regionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control;
			CalcProgressStatusItem calcProgressStatusItem = CommonUIHelper.FindChild<CalcProgressStatusItem>(mainStatusBar, "CalcStatusBarItem");
			calcProgressStatusItem.ObservedCalculation = calcStatus;
			TextBlock calcItem = CommonUIHelper.FindChild<TextBlock>(mainStatusBar, "statusBarTxt");
			calcItem.Text = Resources.RcsCalculation;
			MainWindow.TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.Normal;

			// The status is set to Calculating before Run starts, so bound UI sees the state
			// during the run.
			this.CurrentCalculationStatus = CalculationStatus.Calculating;

			// 6. run calculation
			calcService.Run(calcStatus, calculatorProvider, sectionSelection, rcsProject.ProjectResults);
		}

		public GALVENO.PresenterSetup.Presenter3D.StructuralModelPresenterSetup StructuralModelPresenterSetupData
		{
			get
			{
				return structuralModelPresenterSetup;
			}

			set
			{
				structuralModelPresenterSetup = value;
			}
		}

		/// <summary>
		/// gets the unity container 
		/// </summary>
		public Unity.IUnityContainer UnityContainer
		{
			get { return container; }
		}


		public DelegateCommand<NavigatorCommands?> SwitchMainViewCommand { get; set; }

		public DelegateCommand<object> OpenDialogCommand { get; set; }

		public DelegateCommand<object> SettingCommand { get; set; }

		public DelegateCommand<object> ModelerCommand { get; set; }

		public DelegateCommand<object> CreateCommand { get; set; }

		public DelegateCommand<object> ReportCommand { get; set; }

		public DelegateCommand<object> PrintCommand { get; set; }

		public DelegateCommand<object> TendonPointsExportCommand { get; set; }

		/// <summary>
		/// Gets the active tab
		/// </summary>
		public NavigatorCommands ActualTab
		{
			get { return actualTab; }
		}


		/// <summary>
		/// Gets the and sets the title of the main window
		/// </summary>
		public string WindowTitle
		{
			get
			{
				string bit = OSHelper.IsProcess64() ? "(64bit)" : string.Empty;
				// The title joins the "TDName" resource, "(64bit)" for a 64-bit process, " - " and
				// the project name, e.g. name + "(64bit) - " + project; " - DEMO" is added when
				// the demo check is true. The setter is empty, so writes are ignored.
				var title = MainWindow.TryFindResource("TDName") as string + bit + " - " + Project.Name;

				if (IsDemoRFEM())
				{
					title = title + " - DEMO";
				}

				return title;
			}

			set
			{ }
		}

		/// <summary>
		/// Gets or sets the actual digesign project that should be edited
		/// </summary>
		public TendonDesignerProject Project
		{
			get
			{
				return project;
			}
			set
			{
				// Every assignment is passed on to the stage result provider and the observer, so
				// both follow the new project; no change notification is raised here.
				project = value;
				this.tendonsStageResultProvider.SetProject(project);
				observer.Initialize(project);
			}
		}

		/// <summary>
		/// wrapper for member to design collection
		/// </summary>
		public DesignMembersViewModel DesignMembers
		{
			get
			{
				return designMembersViewModel;
			}
			set
			{
				designMembersViewModel = value;
				OnPropertyChanged("DesignMembers");
			}
		}

		/// <summary>
		/// wrapper for tendons collection
		/// </summary>
		public TendonsViewModel Tendons
		{
			get
			{
				// Created on first read from the project's bonded and pretensioned tendon
				// containers, the current design member, the modeler and the material mapping; it
				// is assigned through the setter, so "Tendons" change notification fires. It needs
				// Project to be set, and the member in use at creation is kept until the field is
				// set to null again.
				if (tendonsViewModel == null)
				{
					var bonded = Project.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IBondedTendon>() as IContainer;
					var external = Project.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IPretensionedTendon>() as IContainer;

					Tendons = TendonsViewModel.CreateInstance(this, Project.StructuralModel, bonded, external, ActualDesignMember, Project.Modeler, GetMatMprlToProjectControl());
				}

				return tendonsViewModel;
			}
			set
			{
				tendonsViewModel = value;
				OnPropertyChanged("Tendons");
			}
		}

		internal ConstrStagesViewModel ConstrStagesViewModel
		{
			get
			{
				// Created once on first read, so the PropertyChanged handler is attached only
				// once.
				if (constrStagesViewModel == null)
				{
					constrStagesViewModel = new ConstrStagesViewModel(this);
					constrStagesViewModel.PropertyChanged += OnConstrStagesViewModelPropertyChanged;
				}

				return constrStagesViewModel;
			}
		}


		/// <summary>
		/// Gets the limit value provider
		/// </summary>
		public ILimitValueProvider LimitValueProvider
		{
			// No limit value provider is supplied; the getter always returns null.
			get { return null; }
		}

		/// <summary>
		/// Instance of the main window
		/// </summary>
		public Window MainWindow { get; set; } = null;

		/// <summary>
		/// Bar containing the complet toolbar
		/// </summary>
		public Fluent.Ribbon Bar
		{
			get
			{
				// The toolbar view is fetched from the "MainToolBarRegion" and cached; if that
				// view is not a Ribbon, bar stays null and the lookup is repeated on the next
				// read.
				if (bar == null)
				{
					Control view = regionManager.Regions["MainToolBarRegion"].GetView("MainToolBar") as Control;
					bar = view as Fluent.Ribbon;
				}
				return bar;
			}
		}

		/// <summary>
		/// Each class that wants react on Palsetup will react on this property
		/// </summary>
		public GALVENO.Services.Setup.IPaletteSettingItems PaletteSetting
		{
			get
			{
				// InitializePalette runs only while paletteSetting is null and is relied on to
				// fill it.
				if (paletteSetting == null)
					InitializePalette();

				return paletteSetting;
			}
		}

		/// <summary>
		/// One structure data model for both mambers is not possible.
		/// For each member is wrapper data model which id member dependent
		/// </summary>
		public IDataModel StructureDataModel { get; set; } = null;

		/// <summary>
		/// the settings for the presentation
		/// </summary>
		public TendonDesignerPresentationSettings PresentationSettings
		{
			get
			{
				// Created on first read; reading PaletteSetting here also starts the palette, and
				// the change handler is attached once.
				if (presentationSettings == null)
				{
					presentationSettings = new TendonDesignerPresentationSettings();
					presentationSettings.PalleteSetting = this.PaletteSetting;
					presentationSettings.PropertyChanged += this.PresentationSettings_PropertyChanged;
				}

				return presentationSettings;
			}
		}



		/// <summary>
		/// Gets the standardt reinforced rection project
		/// </summary>
		public SingleCheckProject RcsProject
		{
			get
			{
				return singleCheckProject;
			}
		}


		/// <summary>
		/// the design code to print in the table (with the additional national annex)
		/// </summary>
		public string NormCode
		{
			get
			{
				var conv = new GALVENO.ConcServicePresentation.Presenters.ProjectDataConverter();
				if (conv != null)
				{
					// The converter turns the concrete calculation data into the code text with
					// parameter "Code"; a result that is not a string comes back as null.
					string resString = conv.Convert(Project.ProjectConcreteCalcData, null, "Code", null) as string;

					return resString;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// the flag of the design code
		/// </summary>
		public string NormCodeFlag
		{
			get
			{
				// EN and SIA map to pack URIs of their flag images; any other code gives an empty
				// string.
				switch (Project.ProjectData.Code)
				{
					case CountryCode.EN:
						return @"pack://application:,,,/GALVENO.ServicesPresentation;component/Images/EUflag.jpg";
					case CountryCode.SIA:
						return @"pack://application:,,,/GALVENO.ServicesPresentation;component/Images/swissFlag.png";
					default:
						return string.Empty;
				}
			}

		}

		/// <summary>
		/// the code to print in the table (with the additional national annex)
		/// </summary>
		public string AnnexCode
		{
			get
			{
				var conv = new GALVENO.ConcServicePresentation.Presenters.ProjectDataConverter();

				if (conv != null)
				{
					// Same converter, applied to the project data with parameter "AnnexCode".
					string resString = conv.Convert(Project.ProjectData, null, "AnnexCode", null) as string;

					return resString;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// the flag of the design code
		/// </summary>
		public string AnnexCodeFlag
		{
			get
			{
				// Only Eurocode data has an annex: its code plus ".png" is appended to the Flags
				// folder, e.g. annex code A gives ".../Images/Flags/A.png"; other data gives an
				// empty string.
				if (Project.ProjectData.CodeDependentData is IProjectDataEc projectDataEc)
				{
					string val = projectDataEc.AnnexCode + ".png";

					if (val != null)
					{
						try
						{
							return "pack://application:,,,/GALVENO.MainAppResources;component/Images/Flags/" + val;
						}
						catch
						{
							return "pack://application:,,,/GALVENO.MainAppResources;component/Images/Flags/NoAnnex.png";
						}
					}
				}

				return string.Empty;
			}

		}

		public Visibility ConstrStagesActionGroupVisibility
		{
			get
			{

				// The action group is visible unless the modeler's functionality list contains
				// LoadStages; with no project or modeler it is visible.
				if (Project != null && Project.Modeler != null)
				{
					if (!Project.Modeler.GetFunctionality().Contains(TDFunction.LoadStages))
					{
						return Visibility.Visible;
					}
					return Visibility.Collapsed;
				}
				return Visibility.Visible;
			}
		}

		/// <summary>
		/// gets the visibility of the codeditail textBox
		/// </summary>
		public Visibility VisibilityAnnexCode
		{
			get
			{
				// Only the EN code shows the annex code box.
				if (Project.ProjectData.Code != CountryCode.EN)
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		/// <summary>
		/// gets the text of expander for pretensioned structure
		/// </summary>
		public string InfoTextResultBeforePrestressing
		{
			get
			{
				// Each code picks its own resource text; codes other than EN and SIA give null.
				if (Project.ProjectData.Code == CountryCode.EN)
				{
					return Properties.Resources.Check_Ec2_5_10_2_1_1_P;
				}
				else if (Project.ProjectData.Code == CountryCode.SIA)
				{
					return Properties.Resources.Check_SIA_4_1_5_2_1;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// gets the text of expander for post-tension
		/// </summary>
		public string InfoTextResultAfterPrestressing
		{
			get
			{
				if (Project.ProjectData.Code == CountryCode.EN)
				{
					return Properties.Resources.Check_Ec2_5_10_3_2_P;
				}
				else if (Project.ProjectData.Code == CountryCode.SIA)
				{
					return Properties.Resources.Check_SIA_4_1_5_2_2;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// gets the visibility of the button save
		/// </summary>
		public Visibility SaveVisibility
		{
			get
			{
				// Save is visible only when the project, the modeler and a functionality list all
				// exist and the list contains Save.
				if (Project == null || Project.Modeler == null)
				{
					return Visibility.Collapsed;
				}

				IList<TDFunction> funcs = Project.Modeler.GetFunctionality();
				if (funcs == null)
				{
					return Visibility.Collapsed;
				}
				if (!funcs.Contains(TDFunction.Save))
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		/// <summary>
		/// gets the visibility of the button save as
		/// </summary>
		public Visibility SaveAsVisibility
		{
			get
			{
				// Same rule as Save, with SaveAs as the required functionality.
				if (Project == null || Project.Modeler == null)
				{
					return Visibility.Collapsed;
				}

				IList<TDFunction> funcs = Project.Modeler.GetFunctionality();
				if (funcs == null)
				{
					return Visibility.Collapsed;
				}
				if (!funcs.Contains(TDFunction.SaveAs))
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		/// <summary>
		/// Builds the single check project only once, for the current design member, and only when
		/// no FEM manager exists or all of it is calculated; otherwise the field stays null and a
		/// later call tries again. The previous cursor is restored at the end.
		/// </summary>
		public void InitializeRcsProject()
		{
			if (singleCheckProject == null && ActualDesignMember != null)
			{
				var waitCursor = Mouse.OverrideCursor;
				Mouse.OverrideCursor = Cursors.Wait;

				if (Project.FemCalcManager == null || Project.FemCalcManager.IsAllCalculated)
				{

					IList<IDesignMember> designMembers = new List<IDesignMember>(1);
					designMembers.Add(ActualDesignMember);



					// The controller gets a one-member list, the generation strategy, the six
					// check classes for ULS and SLS combinations and this view model.
					RcsController controller = new RcsController(new TendonDesignerProjectProxy(Project), designMembers, Project.ProjectAttribute.GenerationStrategy,
						ActualCheckClassULS, ActualCheckClassULSAcc, ActualCheckClassULSFat,
						ActualCheckClassSLSFrequent, ActualCheckClassSLSQuasiPermanent, ActualCheckClassSLSCharacteristics,
						this);


					// The project is created for the current check position map and saved with the
					// same member list.
					singleCheckProject = controller.CreateRcsProject(checkPositionMap);

					SaveRcsProject(singleCheckProject, designMembers);

					// Notifications on each check position of the selected member make bound views
					// reread ShortInfo, Info and IsValid after the project is built.
					foreach (var cp in DesignMembers.ActualDesignMember.CheckPositions)
					{
						cp.NotifyPropertyChanged("ShortInfo");
						cp.NotifyPropertyChanged("Info");
						cp.NotifyPropertyChanged("IsValid");
					}
				}

				Mouse.OverrideCursor = waitCursor;
			}
		}

		/// <summary>
		/// Removes the event hooks of each reinforced section before clearing their container;
		/// singleCheckProject itself stays assigned.
		/// </summary>
		public void DisconnectEventsRcsProject()
		{
			if (singleCheckProject != null)
			{
				var waitCursor = Mouse.OverrideCursor;
				Mouse.OverrideCursor = Cursors.Wait;

				IContainer<IReinforcedSection> reinfSectionContainer = singleCheckProject.ContainerStorage.GetContainer<IReinforcedSection>();

				// removing reinfsectionevents from reinforcedsections
				foreach (IReinforcedSection reinfSect in reinfSectionContainer.GetElements().Values)
				{
					reinfSect.RemoveReinfSectionEvents();
				}

				reinfSectionContainer.Clear();

				Mouse.OverrideCursor = waitCursor;
			}
		}

		/// <summary>
		/// Order matters: section events are detached and the sections cleared first, then the HTML
		/// output directory is deleted, and last the reference is dropped so the next
		/// InitializeRcsProject builds a new project.
		/// </summary>
		public void ResetRcsProject()
		{
			DisconnectEventsRcsProject();

			// remove directory with html reuslts
			if (singleCheckProject != null)
				singleCheckProject.DeleteOutputHtmlDirectory();

			singleCheckProject = null;
		}

	}
}
