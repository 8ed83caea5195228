/*
 * Loads and saves the dimensions of parametric cross-section shapes, exposes the view model's
 * project, calculation-state, scene and command properties, and tears the view model down. Each
 * shape loader first builds a default shape. It then looks up a stored XML node named after the
 * shape type and overrides each dimension from a child element when one is present, and the
 * T-chamfer saver writes the same child names back. The CurrentCalculationStatus setter runs on
 * the main window's dispatcher, and it recalculates stresses, strains or cross-section parts only
 * when a failed calculation becomes LimitStateOk. Teardown is split between DetachModelFromView,
 * Release, ReleaseReinfSectVM and Dispose, and the later ones reuse ReleaseReinfSectVM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.UI;
using CI.Common;
using CI.DataModel;
using CI.Math;
using GALVENO.ServicesCommon;
using GALVENO.ServiceTypes;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.SectionModel;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Results;
using CI.DataModel.SectionLib;
using GALVENO.Services.Concrete.SectionModel;
using CI.DataModel.Concrete;
using GALVENO.Services.Concrete.SectionModel.ResultModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using CI.Geometry2D;
using GALVENO.UI.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.ValueContainer;
using CI.ControlLibraryWpf;
using System.IO;
using GALVENO.Input.ApplicationModel.UI;
using Prism.Regions;
using GALVENO.Concrete.ValueContainers;
using GALVENO.UI.Concrete.SectionModel.Concrete;
using GALVENO.UI.Services.Concrete.RegionNamesProvider;
using GALVENO.Services.Concrete;
using System.Runtime;
using GALVENO.UI.Concrete.Openings;
using GALVENO.Services.Concrete.ServicePoint.ResultModel;
using Microsoft.Win32;
using CI.CommonUI;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Threading;
using System.Windows;
using System.Security;
using GALVENO.ReinfSectPresenter;
using System.Windows.Controls;
using Prism.Commands;
using Unity;
using Unity.Resolution;
using GALVENO.ConcServicePresentation;
using Prism.Events;
using GALVENO.Concrete.SectionModel;
using GALVENO.Concrete.MainApplicationProject.PathManager;
using GALVENO.Concrete.CrossSection.CssCreators;
using System.Xml.Linq;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint
{
	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
	{
		#region Region3
		/// <summary>
		/// Returns null for any shape type other than RectHole and RectHoleInverted. Otherwise,
		/// when a stored node exists, it reads every dimension into positional lists and constructs
		/// a new cell from them. The lists are passed by position, so the order of the Add calls
		/// defines which dimension each index carries.
		/// </summary>
		private IRegion2D LoadShaneCellBase(ShapeType shapeType)
		{
			// The default cell is used both as the source of fallback values and as the result
			// when no stored node is found.
			CellBase defaultRegion = null;
			switch (shapeType)
			{
				case ShapeType.RectHole:
					defaultRegion = new CellOne(true);
					break;
				case ShapeType.RectHoleInverted:
					defaultRegion = new CellTwo(true);
					break;
				default:
					return null;
			}
			
			// The lookup key is the enum name, so RectHole looks for a node named "RectHole".
			var element = TryFindShapeElement(shapeType.ToString());
			if (element != null)
			{
				// Each entry falls back to the matching property of the default cell when its
				// child element is missing, so a partly filled node still produces a full list.
				List<double> hOut = new List<double>();
				hOut.Add(DoubleConvertFrom(element.Element("HOut1"), defaultRegion.HOut1));
				hOut.Add(DoubleConvertFrom(element.Element("HOut2"), defaultRegion.HOut2));
				hOut.Add(DoubleConvertFrom(element.Element("HOut21"), defaultRegion.HOut21));
				hOut.Add(DoubleConvertFrom(element.Element("HOut22"), defaultRegion.HOut22));
				hOut.Add(DoubleConvertFrom(element.Element("HOut3"), defaultRegion.HOut3));
				hOut.Add(DoubleConvertFrom(element.Element("HOut31"), defaultRegion.HOut31));
				
				List<double> bOut = new List<double>();
				bOut.Add(DoubleConvertFrom(element.Element("BOut1"), defaultRegion.BOut1));
				bOut.Add(DoubleConvertFrom(element.Element("BOut11"), defaultRegion.BOut11));
				bOut.Add(DoubleConvertFrom(element.Element("BOut12"), defaultRegion.BOut12));
				bOut.Add(DoubleConvertFrom(element.Element("BOut2"), defaultRegion.BOut2));
				bOut.Add(DoubleConvertFrom(element.Element("BOut21"), defaultRegion.BOut21));
				bOut.Add(DoubleConvertFrom(element.Element("BOut3"), defaultRegion.BOut3));
				
				List<double> hIn = new List<double>();
				hIn.Add(DoubleConvertFrom(element.Element("HIn1"), defaultRegion.HIn1));
				hIn.Add(DoubleConvertFrom(element.Element("HIn2"), defaultRegion.HIn2));
				hIn.Add(DoubleConvertFrom(element.Element("HIn21"), defaultRegion.HIn21));
				hIn.Add(DoubleConvertFrom(element.Element("HIn22"), defaultRegion.HIn22));
				hIn.Add(DoubleConvertFrom(element.Element("HIn3"), defaultRegion.HIn3));
				hIn.Add(DoubleConvertFrom(element.Element("HIn31"), defaultRegion.HIn31));
				hIn.Add(DoubleConvertFrom(element.Element("HIn4"), defaultRegion.HIn4));
				hIn.Add(DoubleConvertFrom(element.Element("HIn41"), defaultRegion.HIn41));
				hIn.Add(DoubleConvertFrom(element.Element("HIn42"), defaultRegion.HIn42));
				hIn.Add(DoubleConvertFrom(element.Element("HIn5"), defaultRegion.HIn5));
				
				List<double> bIn = new List<double>();
				bIn.Add(DoubleConvertFrom(element.Element("BIn1"), defaultRegion.BIn1));
				bIn.Add(DoubleConvertFrom(element.Element("BIn11"), defaultRegion.BIn11));
				bIn.Add(DoubleConvertFrom(element.Element("BIn12"), defaultRegion.BIn12));
				bIn.Add(DoubleConvertFrom(element.Element("BIn21"), defaultRegion.BIn21));
				bIn.Add(DoubleConvertFrom(element.Element("BIn3"), defaultRegion.BIn3));
				bIn.Add(DoubleConvertFrom(element.Element("BIn31"), defaultRegion.BIn31));
				bIn.Add(DoubleConvertFrom(element.Element("BIn32"), defaultRegion.BIn32));
				bIn.Add(DoubleConvertFrom(element.Element("BIn4"), defaultRegion.BIn4));
				
				// Flags are read the same way through BoolConvertFrom, with the default cell's
				// flag as the fallback.
				List<bool> hOutMiter = new List<bool>();
				hOutMiter.Add(BoolConvertFrom(element.Element("JO1"), defaultRegion.JO1));
				hOutMiter.Add(BoolConvertFrom(element.Element("JO2"), defaultRegion.JO2));
				hOutMiter.Add(BoolConvertFrom(element.Element("JO3"), defaultRegion.JO3));
				
				List<bool> hInMiter = new List<bool>();
				hInMiter.Add(BoolConvertFrom(element.Element("JI1"), defaultRegion.JI1));
				hInMiter.Add(BoolConvertFrom(element.Element("JI2"), defaultRegion.JI2));
				hInMiter.Add(BoolConvertFrom(element.Element("JI3"), defaultRegion.JI3));
				hInMiter.Add(BoolConvertFrom(element.Element("JI3"), defaultRegion.JI3));
				hInMiter.Add(BoolConvertFrom(element.Element("JI3"), defaultRegion.JI3));
				
				// create CellBase form inputs
				switch (shapeType)
				{
					// This switch repeats the two cases accepted above, so the stored-values path
					// always returns a freshly built cell rather than the default instance.
					case ShapeType.RectHole:
						return new CellOne(hOut, bOut, hIn, bIn, hOutMiter, hInMiter);
					case ShapeType.RectHoleInverted:
						return new CellTwo(hOut, bOut, hIn, bIn, hOutMiter, hInMiter);
				}
			}
			// Reached only when no stored node was found for this shape type.
			return defaultRegion;
		}
		
		/// <summary>
		/// Unlike the cell loader, an unrecognised shape type falls back to a ShapeTChamferBase
		/// instead of null. Stored values are applied to that same instance through SetDimensions
		/// rather than by building a new shape.
		/// </summary>
		private IRegion2D LoadShapeTChamfer(ShapeType shapeType)
		{
			ShapeTChamferBase defaultRegion;
			switch (shapeType)
			{
				case ShapeType.TChamfer1:
					defaultRegion = new ShapeTChamfer1(true);
					break;
				case ShapeType.TChamfer2:
					defaultRegion = new ShapeTChamfer2(true);
					break;
				default:
					defaultRegion = new ShapeTChamferBase(true);
					break;
			}
			
			var element = TryFindShapeElement(shapeType.ToString());
			if (element != null)
			{
				// Any dimension without a child element keeps the value the default shape already
				// has.
				double b = DoubleConvertFrom(element.Element("B"), defaultRegion.Width);
				double h = DoubleConvertFrom(element.Element("H"), defaultRegion.Height);
				double tf = DoubleConvertFrom(element.Element("Tf"), defaultRegion.TopFlangeWidth);
				double tw = DoubleConvertFrom(element.Element("Tw"), defaultRegion.WallWidth);
				
				double tfh1 = DoubleConvertFrom(element.Element("Tfh1"), defaultRegion.TopFlangeHaunch1);
				double tfh2 = DoubleConvertFrom(element.Element("Tfh2"), defaultRegion.TopFlangeHaunch2);
				double twh1 = DoubleConvertFrom(element.Element("Twh1"), defaultRegion.WallHaunch1);
				double twh2 = DoubleConvertFrom(element.Element("Twh2"), defaultRegion.WallHaunch2);
				
				// The argument order here must match the order of the reads above. The child names
				// must also match those written by SaveShapeTChamfer, so that a save followed by a
				// load restores the same shape.
				defaultRegion.SetDimensions(b, h, tf, tw, tfh1, tfh2, twh1, twh2);
			}
			return defaultRegion;
		}
		
		/// <summary>
		/// Writes the eight T-chamfer dimensions under a node named after the shape type, using the
		/// child names that LoadShapeTChamfer reads. The region is expected to be a
		/// ShapeTChamferBase, because its properties are read directly after the as-cast. Nothing
		/// is written when LoadOrCreateRoot returns null.
		/// </summary>
		private void SaveShapeTChamfer(ShapeType shapeType, IRegion2D region)
		{
			ShapeTChamferBase shape = region as ShapeTChamferBase;
			XElement root = LoadOrCreateRoot();
			if (root != null)
			{
				XElement nodeShape = FindAndClearOrCreateElement(root, shapeType.ToString());
				
				nodeShape.Add(new XElement("B", shape.Width));
				nodeShape.Add(new XElement("H", shape.Height));
				nodeShape.Add(new XElement("Tf", shape.TopFlangeWidth));
				nodeShape.Add(new XElement("Tw", shape.WallWidth));
				nodeShape.Add(new XElement("Tfh1", shape.TopFlangeHaunch1));
				nodeShape.Add(new XElement("Tfh2", shape.TopFlangeHaunch2));
				nodeShape.Add(new XElement("Twh1", shape.WallHaunch1));
				nodeShape.Add(new XElement("Twh2", shape.WallHaunch2));
				
				// The whole root is persisted after the shape's node has been refilled.
				SaveRoot(root);
			}
		}
		#endregion
		#region Props	
		/// <summary>
		/// Static, so the value applies to every instance of this view model.
		/// </summary>
		public static bool RecycleInstance
		{
			get { return recycleInstance; }
			set { recycleInstance = value; }
		}
		
		/// <summary>
		/// Static and shared. When true, Dispose neither clears ModelCache nor drops the modelCache
		/// and modelFactory references.
		/// </summary>
		public static bool NotClearModelCache
		{
			get { return notClearModelCache; }
			set { notClearModelCache = value; }
		}
		
		/// <summary>
		/// The lazy value is created on first read. Dispose disposes it only if it was created.
		/// </summary>
		public ICalculationStatus RcsCalculationStatus
		{
			get
			{
				return lazycalcStatus.Value;
			}
		}
		
		/// <summary>
		/// The previous project's output HTML directory is deleted before the replacement. The
		/// change is then announced and the workspace is refreshed for the new project.
		/// Reinforcement view models are released, which also resets the cached Fix2DRotation flag,
		/// and the window title is updated. Assigning the same project again also deletes its HTML
		/// directory.
		/// </summary>
		public SingleCheckProject Project
		{
			get => project;
			set
			{
				if (project != null)
					project.DeleteOutputHtmlDirectory();
				
				project = value;
				OnPropertyChanged("Project");
				RefreshAfterNewProject(project);
				ReleaseReinfSectVM(); // release if selected
				if (mainView != null)
					mainView.Title = WindowTitle;
			}
		}

		/// <summary>
		/// False with no project. Otherwise true unless the modeler's functionality list contains
		/// DisableLManager.
		/// </summary>
		public bool EnableLManager
		{
			get
			{
				if (project == null)
					return false;

				return !project.RcsModeler.GetFunctionality().Contains(RcsFuncion.DisableLManager);
			}
		}
		
		/// <summary>
		/// Injected by Unity under the name "MainView". The CurrentCalculationStatus setter uses
		/// its Dispatcher, so it must be set before any status is assigned.
		/// </summary>
		[Dependency("MainView")]
		public System.Windows.Window MainView
		{
			get { return mainView; }
			set { mainView = value; }
		}
		
		/// <summary>
		/// Stav výpočtu projektu
		/// </summary>
		public CalculationStatus CurrentCalculationStatus
		{
			// Returns the last value stored by the dispatched action. Right after a set, it can
			// still return the previous status until the dispatcher has run that action.
			get
			{
				return currentCalculationStatus;
			}
			set
			{
				// The whole update is queued asynchronously on the main window's dispatcher, so a
				// worker thread can assign the status without touching UI objects directly.
				MainView.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
				{
					// Any terminal status, ok or failed, clears the calculation manager's busy
					// flag.
					if (project != null && (project.IsCalculationOk(value) || project.IsCalculationFailed(value)))
						CalculationManager.Instance.IsBusy = false;
					
					// Results are recalculated only on a transition from a failed status to
					// LimitStateOk. The field still holds the old status here because it is
					// assigned last. For example, failed followed by LimitStateOk recalculates,
					// while LimitStateOk followed by LimitStateOk does nothing extra.
					if (project != null && value == CalculationStatus.LimitStateOk && project.IsCalculationOk(value) && project.IsCalculationFailed(currentCalculationStatus))
					{
						// Requires a limit-value provider, and SolveSigmaLimits must return true.
						// That call runs before the controller state is inspected.
						if (LimitValueProvider != null && project.RcsModeler.SolveSigmaLimits())
						{
							// The recalculation is chosen by ControlerState. Result recalculates
							// concrete stresses and ResultStrain recalculates concrete strain.
							// AllResults depends on the current tab, and AllResultsStrain
							// recalculates cross-section parts for the strain view and region.
							if (ControlerState == ConcServicePresentStateEnum.Result)
							{
								allResultTabsVM.CalculateOnlyConcrStresses();
							}
							else if (ControlerState == ConcServicePresentStateEnum.AllResults)
							{
								if (allResultTabsVM.IsCurrentTabStresses())
								{
                                     allResultTabsVM.CalculateOnlyConcrStresses();									
								}
								else if (allResultTabsVM.IsCurrentTabNEd())
								{
									// Crack-opening zones are recomputed only when the selected
									// point has cracking calculated, a check response is selected,
									// and the nominal stirrup diameter is a number. A NaN diameter
									// skips that step.
									if(ActSelectedReinfSectPoint != null && ActSelectedReinfSectPoint.IsCalculatedCracking)
									{
										if (ActSelectedResULSCheckResponse != null)
										{
											double nominDiamStirr = GetNominalDiamInSection(ActSelectedReinfSectPoint as ResultObtainedDiagramBase, ActSelectedResULSCheckResponse as IResOneCombiBase);
											ResultObtainedDiagramBase resultObtainedDiagramBase = ActSelectedReinfSectPoint as ResultObtainedDiagramBase;
											if (!double.IsNaN(nominDiamStirr))
											{
												// Uses the model factory of the point's parent
												// section, together with the crack parameters and
												// the time-dependent flag of the project's top
												// working section.
												CrackOpening.CalcCrackOpenBarsZones(GetModelFactory(actSelectedReinfSectPoint.ParentSection), resultObtainedDiagramBase.GetReinforcedSectModel(),
													resultObtainedDiagramBase.GetIntSection3D(), ActSelectedResULSCheckResponse as IResOneCombiBase, nominDiamStirr,
													Project.ProjectResults, (Project.GetTopWorkingSection() as ISingleCheckSection).CrackingParameters, (Project.GetTopWorkingSection()as IStagedSection).Timedependent_ , resultObtainedDiagramBase);
											}
										}
									}
									
								    // Runs on the stress-resultant tab whether or not the
								    // crack-opening step ran.
								    allResultTabsVM.CalculatePartsOfCss();									
								}
							}
							else if(ControlerState == ConcServicePresentStateEnum.AllResultsStrain)
							{
								allResultTabsVM.CalculatePartsOfCss(RcsEC7EN1992ViewModelName.RCSEC7EN1992ViewModelStrainCheckResult,RegionHorizontalManager.PartOfCssStrainResReg );
							}
							else if (ControlerState == ConcServicePresentStateEnum.ResultStrain)
							{								
								allResultTabsVM.CalculateOnlyConcrStrain();
							}
						}
					}
					// Stored last so that the transition test above compares against the previous
					// status.
					currentCalculationStatus = value;
				}));
			}
		}
		
		/// <summary>
		/// Vrací pomocnou třídu obsahující limitní hodnoty
		/// </summary>
		public ILimitValueProvider LimitValueProvider
		{
			get { return limitValueProvider; }
		}
		
		/// <summary>
		/// View Model pro vrstvu se seznamem všech prvků v CS
		/// </summary>
		public SectionsInProjectViewModel SectionsViewModel
		{
			get { return sectionsViewModel; }
			set
			{
				sectionsViewModel = value;
				OnPropertyChanged("SectionsViewModel");
			}
		}
		
		public IRegionManager RegionManager
		{
			get { return regionManager; }
		}
		
		/// <summary>
		///Průřez s posuny
		/// </summary>
		public Scene2D Scene
		{
			get { return scene; }
			set { scene = value; }
		}
		
		/// <summary>
		///Průřez s deformacemi
		/// </summary>
		public Scene2D SceneStrain
		{
			get { return sceneStrain; }
			set { sceneStrain = value; }
		}
		
		/// <summary>
		/// A plain field. The status setter reads it for the crack-opening recalculation, and
		/// Dispose clears it.
		/// </summary>
		public IResultCheckPoint ActSelectedReinfSectPoint
		{
			get { return actSelectedReinfSectPoint; }
			set { actSelectedReinfSectPoint = value; }
		}
		
		/// <summary>
		/// Must be an IResOneCombiBase for the crack-opening step to receive a usable response,
		/// because it is passed through an as-cast.
		/// </summary>
		public IResultCheckBase ActSelectedResULSCheckResponse
		{
			get { return actSelectedResULSCheckResponse; }
			set { actSelectedResULSCheckResponse = value; }
		}
		
		/// <summary>
		/// There is no equality check, so assigning the same state still raises SelectedTabChanged,
		/// with the state as the sender, and still notifies IsEnabledToChangeSection.
		/// </summary>
		public ConcServicePresentStateEnum ControlerState
		{
			get
			{
				return controlerState;
			}
			set
			{
				controlerState = value;
				
				// Dispatch change tab event
				SelectedTabChanged?.Invoke(ControlerState, EventArgs.Empty);
				OnPropertyChanged("IsEnabledToChangeSection");
			}
		}
		/// <summary>
		/// In AllResults mode this returns the results tabs' own selected state, unless that view
		/// model is absent or its state is Undefined. In every other mode it returns
		/// controlerState.
		/// </summary>
		public ConcServicePresentStateEnum ResultsControlerState
		{
			get
			{
				if (controlerState == ConcServicePresentStateEnum.AllResults && allResultTabsVM != null && allResultTabsVM.SelectedResultState != ConcServicePresentStateEnum.Undefined)
					return allResultTabsVM.SelectedResultState;
				else
					return controlerState;
			}
		}
		
		/// <summary>
		/// A null cache means the value has not been computed yet. With a project, it becomes true
		/// as soon as any staged section's time axis contains a time with Fix2DRotation set, and
		/// false otherwise. Without a project, it returns false without caching, so the value is
		/// computed once a project exists. ReleaseReinfSectVM resets the cache to null.
		/// </summary>
		public bool CanFix2DRotation
		{
			get
			{
				if (canFix2DRotation == null && Project != null)
				{
					foreach (ISingleCheckSection section in Project.Sections)
					{
						if (section is IStagedSection && section.CheckMember.GetAttribute(out IConcreteMemberData concrData))
						{
							var timeAxis = concrData.GetTimeAxis(section.DesignMemberTimeAxisIndex);
							if (timeAxis != null && timeAxis.Times.Any(t => t.Fix2DRotation == true))
							{
								canFix2DRotation = true;
								break;
							}
						}
					}
					
					if (canFix2DRotation == null)
						canFix2DRotation = false;
				}
				
				return canFix2DRotation == null ? false : (bool)canFix2DRotation;
			}
		}
		#endregion
		#region Commands
		/// <summary>
		/// The command properties are settable and assigned outside this file. Of the commands
		/// declared here, only ChangeSelectedSectionCommand is set to null by Dispose.
		/// </summary>
		public DelegateCommand<object> NewProjectCommand { get; set; }
		
		public DelegateCommand<object> OpenProjectCommand { get; set; }
		
		public DelegateCommand<object> OpenRecentProjectCommand { get; set; }
		
		/// <summary>
		/// Okamžité uložení do aktivního souboru. Pokud se jedná o první
		/// uložení je nahrazeno save as
		/// </summary>
		public DelegateCommand<object> SaveProjectCommand { get; set; }
		
		/// <summary>
		/// save as
		/// </summary>
		public DelegateCommand<object> SaveProjectAsCommand { get; set; }
		
		public DelegateCommand<object> StartLMCommand { get; set; }
		
		/// <summary>
		/// SectionCover
		/// </summary>
		public DelegateCommand<object> EditCoverCommand { get; set; }
		
		public DelegateCommand<object> DeleteAllReinfCommand { get; set; }
		
		public DelegateCommand<object> RemoveTendonCommand { get; set; }
		
		/// <summary>
		/// Výpočet aktuálního projektu
		/// </summary>
		public DelegateCommand<ConcServicePresentStateEnum?> CalculationCommand { get; set; }
		
		public DelegateCommand<object> CleanMaterialsCommand { get; set; }

		/// <summary>
		/// Rebuild
		/// </summary>
		public DelegateCommand<ConcServicePresentStateEnum?> RebuildCommand { get; set; }
		
		/// <summary>
		/// Request to Input
		/// </summary>
		public DelegateCommand<object> InternalForcesCommand { get; set; }
		
		/// <summary>
		/// Request to CSS
		/// </summary>
		public DelegateCommand<object> InternalForcesToCssCommand { get; set; }
		
		/// <summary>
		/// Spustí modalní dialog pro tvorbu skupiny prutů ze staveb
		/// </summary>
		public DelegateCommand<object> ReinfLayerCreatorCommand { get; set; }
		
		/// <summary>
		/// Otevírací dilaog
		/// </summary>
		public DelegateCommand<object> OpenDialogCommand { get; set; }
		
		/// <summary>
		/// Prerejma Nove zobrazeni ve scene RCS
		/// </summary>
		public DelegateCommand<object> UpdateViewCommand { get; set; }
		
		public DelegateCommand<object> UpdateViewStrainCommand { get; set; }
		
		/// <summary>
		/// Nastaví CSS panel jako aktivní
		/// </summary>
		public DelegateCommand<ConcServicePresentStateEnum?> NavigateCommand { get; set; }
		
		/// <summary>
		/// Spustí vytvoření prvku datového typu Param
		/// </summary>
		public DelegateCommand<object> CreateCommand { get; set; }
		
		/// <summary>
		/// Mazání aktivních prvků v kontrolním bodě
		/// </summary>
		public DelegateCommand<object> DeleteCommand { get; set; }
		
		public DelegateCommand<object> CopyCommand { get; set; }
		
		public DelegateCommand<object> MemberDataCommand { get; set; }
		
		/// <summary>
		/// Výběr průřezu
		/// </summary>
		public DelegateCommand<ConcServicePresentStateEnum?> ChangeSelectedSectionCommand { get; set; }
		
		/// <summary>
		/// Vyber selected section extreme
		/// </summary>
		public DelegateCommand<ConcServicePresentStateEnum?> ChangeSelectedSectionExtremeCommand { get; set; }
		
		public DelegateCommand<object> ExplodeReinfLayerCommand { get; set; }
		
		public DelegateCommand<object> ExplodeStirrupVertexesCommand { get; set; }
		
		public DelegateCommand<object> ExplodeTendonCommand { get; set; }
		
		public DelegateCommand<object> ImportReinfSectCommand { get; set; }
		
		public DelegateCommand<object> ExportReinfSectCommand { get; set; }
		
		public DelegateCommand<object> PrintCommand { get; set; }
		
		public DelegateCommand<object> HelpCommand { get; set; }
		
		public DelegateCommand<object> ExitCommand { get; set; }

		public DelegateCommand<object> ImportXmlCommand { get; set; }

		/// <summary>
		/// Iport / export
		/// </summary>
		public DelegateCommand<object> ExportIDCommand { get; set; }
		
		public DelegateCommand<object> ExportPointsCommand { get; set; }
		
		
		public DelegateCommand<object> DeleteCutCommand { get; set; }
		
		public DelegateCommand<object> CreateOpeningCommand { get; set; }
		
		public DelegateCommand<object> OnOffBarsDimStyleCommand { get; set; }
		
		/// <summary>
		/// Změna počátku projektu
		/// </summary>
		public DelegateCommand<object> ShiftOriginCommand { get; set; }
		
		/// <summary>
		/// Otevře okno nastavení protokolu
		/// </summary>
		public DelegateCommand<object> ProtocolSettingCommand { get; set; }

        public DelegateCommand<object> OnOffTendonsDimStyleCommand { get; set; }
        
        public DelegateCommand<object> DeleteOpeningCommand { get; set; }
		
		public DelegateCommand<object> ChangeLableCssPointsCommand { get; set; }

		/// <summary>
		/// Zahájení procesu dopočítávání výsledků influence lines na požadavek uživatele
		/// </summary>
		public DelegateCommand<object> RecalcForcesByUserCommand { get; set; }
		
		/// <summary>
		/// Spustí editor tvaru daného prefabrikátu
		/// </summary>
		public DelegateCommand<object> ReinfTemplateCommand { get; set; }
		
		/// <summary>
		/// Otevře knihu na webu
		/// </summary>
		public DelegateCommand<object> GRCSCommand { get; set; }
		
		/// <summary>
		/// Universal command executor
		/// Action - Draw2DRotation
		/// </summary>
		public DelegateCommand<string> ActionCommand { get; set; }
		
		public DelegateCommand<object> ExportResultPointsCommand { get; set; }
		#endregion
		#region OtherProperties
		/// <summary>
		/// Resolves the provider from the container on every read, so it relies on the container
		/// that Dispose later sets to null.
		/// </summary>
		public IEnumerable<string> RecentFilesList
		{
			get { return container.Resolve<IRecentProjectProvider>().RecentProjects; }
		}
		
		public double LoadCoeffULS { get; set; }
		
		/// <summary>
		/// True when there is no project or modeler. Otherwise true only if the modeler's
		/// functionality includes ActiveProject. Dispose uses it to decide whether to remove the
		/// auto-save backup and the HTML output.
		/// </summary>
		public bool IsStandAloneRCS
		{
			get
			{
				if (Project != null && Project.RcsModeler != null)
				{
					return Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ActiveProject);
				}
				return true;
			}
		}
		#endregion
		#region Events
		
		/// <summary>
		/// Event zachycující změnu stavu kontrolního panelu
		/// </summary>
		public event EventHandler SelectedTabChanged;
		
		/// <summary>
		/// Událost je interpretovaná při změně viditelnosti objektu v průřezu
		/// </summary>
		public event EventHandler VisibilityChanged;
		
		/// <summary>
		/// Event zachytávající změnu stavu výpočtu
		/// </summary>
		public event EventHandler CalcStatusChanged;
		#endregion
		#region Methods
		public void Dispose()
		{
			// Volání uvolnění spravovaných prostředků.
			Dispose(true);
			
			// Tento objekt byl uvolněn a předtím byl kvůli hledání uvolnění GC protřídn systémem.
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Performs all operations needed after creation or opening the project - initialize a
		/// project dependant workspace structures
		/// </summary>
		public void AttachModelToView()
		{
			// This is the counterpart of DetachModelFromView, which calls
			// DetachedProjectObservers.
			projectObserver.SetProjectObservers();
		}
		
		/// <summary>
		/// Performs all operations needed after clossing the project - deinitialize a project
		/// dependant workspace structures
		/// </summary>
		/// <param name="clearCache">- true if the calc model cache has to be cleared</param>
		public void DetachModelFromView(bool clearCache = true)
		{
			// deactivate current content view
			IRegion regionManagerMainRegion = RegionManager.Regions["MainRegion"];
			// Only the first active view of MainRegion is deactivated. Its DataContext is cleared
			// first so that its bindings stop referring to this view model.
			if (regionManagerMainRegion.ActiveViews.FirstOrDefault() is FrameworkElement viewControl)
			{
				viewControl.DataContext = null;
				regionManagerMainRegion.Deactivate(viewControl);
			}

			// deactivate MemberData view
			if (RegionManager.Regions["MainRegion"].GetView("MemberDataPresenter") is UserControl md)
			{
				// The member-data view is handled separately because it need not be the active
				// view.
				md.DataContext = null;
				RegionManager.Regions["MainRegion"].Deactivate(md);
			}
			
			// disconnect event signal
			DisconnectEventOnSetup();
			// Event signals are disconnected before the project observers are cleared.
			DisconnectEventOnMemberData();
			
			// clear project specific observers
			if (projectObserver != null)
			{
				projectObserver.DetachedProjectObservers();
			}
			
			// clear cache if specified
			if (ModelCache != null && clearCache)
			{
				// Both the calculation cache and the geometry cache are cleared only when
				// clearCache is true, which is the default.
				ModelCache.CalcModelCache.Clear();
				ModelCache.GeomModelCache.Clear();
			}
			
			// This also resets the cached Fix2DRotation flag and the rebuild flags. Project must
			// be set when this method is called, because the final step dereferences it.
			ReleaseReinfSectVM();
			
			// after calculation html and images are in temporary folder delete them after closing project
			Project.DeleteOutputHtmlDirectory();
		}

		/// <summary>
		/// Když se setupuje aktuální průřez, je nutné kromě uvolnění ReinfSectionVM,
		/// uvolnit i SectionsViewModel
		/// </summary>
		public void Release()
		{
			// Reinforcement view models are released first. The sections view model is then
			// disposed and dropped, and the report type is reset to ULS, which requires a non-null
			// Project.
			ReleaseReinfSectVM();

			sectionsViewModel.Dispose();
			sectionsViewModel = null;
			Project.ResultPresentationSetting.ActualReportType = ActualReportType.ULS;

		}

		/// <summary>
		/// Method sets SubCaseId in interaction diagram of DiagramResults.
		/// SubCaseId is combi, which is needed for COG calc etc.
		/// </summary>
		public void UpdateExtremeResultsForInteractionDiagram()
		{
			// Each section extreme is handled in turn. It takes the first ResULSDiagramCapacity
			// among the extreme's results and rebuilds the reinforced-section model for each
			// combination through the section's model factory. The interaction diagram's cut graph
			// lines are then filled at that combination's Fd. Extremes without results or without
			// a diagram result are skipped, as are combinations whose model or interaction diagram
			// is null.
			SingleCheckProjectResults projectResults = Project.ProjectResults;
			
			foreach (ISingleCheckSection section in Project.ContainerStorage.GetContainer<ISingleCheckSection>())
			{
				// Rotation defaults to 0 when the section has no presentation attribute. Only the
				// Ey–Ez horizontal cut uses it.
				double cssRotation = 0;
				IPresentationAttribute presentationAttribute = ((IMemberAttributes)section).GetAttribute<IPresentationAttribute>();
				if (presentationAttribute != null)
					cssRotation = presentationAttribute.CssRotation;

				foreach (ISectionExtremeBase extreme in (section as SectionBase).SectionExtremes)
				{
					SectionExtremeResults extrResults = projectResults.GetResultsInSection(extreme, false) as SectionExtremeResults;
					if (extrResults != null)
					{
						ResULSDiagramCapacity diagramResults = extrResults.Results.OfType<ResULSDiagramCapacity>().FirstOrDefault();
						if (diagramResults != null)
						{
							foreach (IResOneCombiBase item in diagramResults.CombiResults)
							{
								// This flag is passed to the four cuts that do not take the
								// rotation.
								bool onlyFx = (item as ResultDiagramCapacityOneCombi).AllowFindOnly2D;

								IMatDiagramConcreteParam concFc = GetMatDiagramConcreteParam(extreme, GetModelFactory(section), item);
								// The model is rebuilt per combination from its ModelTypeTot and
								// the concrete diagram parameters for that combination.
								IReinforcedSectModel model = GetModelFactory(section).GetModel(item.ModelTypeTot, section.GetRealReinfSection(Project.ConcreteSetup), concFc, false);
								if (model != null)
								{
									InteractionDiagram diagram = model.InteractionDiagram as InteractionDiagram;
									if (diagram != null)
									{
										// The extreme name is set only when an interaction diagram
										// is available, together with the graph lines.
										item.ExtremeName = extreme.ExtremeCombiDescription(item.CombiType);
										(item as ResultDiagramCapacityOneCombi).GraphLinesHorizontalCutEyEz = diagram.GraphLinesHorizontalCutEyEz(item.Fd, cssRotation);
										(item as ResultDiagramCapacityOneCombi).GraphLinesHorizontalCutMyMz = diagram.GraphLinesHorizontalCutMyMz(item.Fd, onlyFx);
										(item as ResultDiagramCapacityOneCombi).GraphLinesVericalCutNM = diagram.GraphLinesVericalCutNM(item.Fd, onlyFx);
										(item as ResultDiagramCapacityOneCombi).GraphLinesVericalCutNMy = diagram.GraphLinesVericalCutNMy(item.Fd, onlyFx);
										(item as ResultDiagramCapacityOneCombi).GraphLinesVericalCutNMz = diagram.GraphLinesVericalCutNMz(item.Fd, onlyFx);
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The disposed flag turns repeated calls into no-ops. All teardown happens only when
		/// disposing is true.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// The backup file and HTML output are removed only in standalone mode. This
					// check runs while Project is still open, because the project is closed near
					// the end.
					if (IsStandAloneRCS)
					{
						DeleteAutoSafeBackupFile();
						Project?.DeleteOutputHtmlDirectory();
					}

					// unSubscribeEvents
					(RegionManager.Regions["MainRegion"].GetView("CssView") as SceneControl2D).PresenterScene.OnHitMouse -= OnHitMouseInScene;
					(RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D).PresenterScene.OnHitMouse -= OnHitMouseInScene;
					
					// Handlers are unsubscribed before the objects they belong to are disposed or
					// dropped.
					SectionsViewModel.SelectionChanged -= OnSelectedSectionChanged;
					DisconnectEventOnSetup();
					DisconnectEventOnMemberData();
					
					// Clear cache, but not reset.
					if (!notClearModelCache && ModelCache != null)
						ModelCache.Clear();
					
					// The selection is cleared before the sections view model is disposed.
					sectionsViewModel.SelectedSection = null;
					
					if (sectionsViewModel != null)
						sectionsViewModel.Dispose();
					
					if (sectDataPropVM != null)
						sectDataPropVM.Dispose();
					
					if (projectObserver != null)
						projectObserver.Dispose();

					if (viewModelOperations != null)
						viewModelOperations.Release();

					// References are dropped after the objects are released. modelCache and
					// modelFactory survive when NotClearModelCache is true, so a later instance
					// can reuse them.
					limitValueProvider = null;
					reinfSetionVMProvider = null;
					sectDataPropVM = null;
					projectObserver = null;
					sectionsViewModel = null;
					viewModelOperations = null;

					if(!notClearModelCache)
					{
						modelCache = null;
						modelFactory = null;
					}

					calcManager = null;
					eventAggregator = null;
					container = null;
					regionManager = null;
					mainView = null;
					scene = null;
					sceneStrain = null;
					actSelectedReinfSectPoint = null;
					actSelectedResULSCheckResponse = null;
					mainView = null;
					previousSelectedSection = null;
					actualSection = null;
					actualSectionExtreme = null;
					tempReinfSection = null;
					calcManager = null;
					ChangeSelectedSectionCommand = null;
					NavigateChecksCommand = null;
					actionCalcSetup = null;
					
					// Called again after most fields are cleared. It only touches the
					// reinforcement view-model fields, the rebuild flags, the Fix2DRotation cache
					// and the selection tag.
					ReleaseReinfSectVM();
					
					if (mySFLibInstance != null)
						mySFLibInstance.Dispose();
					
					// The lazy status is disposed only if it was ever created, so disposal never
					// creates it just to dispose it.
					if (lazycalcStatus.IsValueCreated)
					{
						lazycalcStatus.Value.Dispose();
						lazycalcStatus = null;
					}
					
					// The temporary directory is deleted recursively, and tmpPath is emptied so
					// that a second pass skips the deletion.
					if (!string.IsNullOrEmpty(tmpPath))
					{
						Directory.Delete(tmpPath, true);
						tmpPath = string.Empty;
					}

					// The project is closed only after its output directory was handled above.
					if(Project != null)
						Project.Close();
					project = null;
					
					if (ReinforcementCreators != null)
					{
						ReinforcementCreators.Dispose();
						reinforcementCreators = null;
					}
				}

				// Set even when disposing is false, so any later call does nothing.
				disposed = true;
			}
		}
		
		/// <summary>
		/// Each of the seven child view models that exists is released, and then all seven fields
		/// are nulled. cssComponentsVM's PropertyChanged handler is removed first so that the
		/// released view model cannot call back. The rebuild flags are reset only if either is set.
		/// The Fix2DRotation cache is cleared so that the next read recomputes it for the current
		/// project. This method is called from the Project setter, DetachModelFromView, Release and
		/// Dispose.
		/// </summary>
		private void ReleaseReinfSectVM()
		{
			if (cssComponentsVM != null)
			{			
				cssComponentsVM.PropertyChanged -= cssComponentsVM_PropertyChanged;
				cssComponentsVM.Release();
			}

			if (longLayersVM != null)
				longLayersVM.Release();
			
			if (tendonsVM != null)
				tendonsVM.Release();
			
			if (ductsVM != null)
				ductsVM.Release();
			
			if (stirrupsVM != null)
				stirrupsVM.Release();
			
			if (edgeCoverVM != null)
				edgeCoverVM.Release();
			
			if (loopedBarLayerVM != null)
				loopedBarLayerVM.Release();

			cssComponentsVM = null;
			longLayersVM = null;
			tendonsVM = null;
			ductsVM = null;
			stirrupsVM = null;
			edgeCoverVM = null;
			loopedBarLayerVM = null;
			
			if (canRebuildProjectGroup || canRebuildProject)
				SetRebuildProject(false, false);
			
			canFix2DRotation = null;
			DeleteSelectionTag();
		}
		#endregion
	}
}
