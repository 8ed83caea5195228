/*
 * Drives the results panel of the member view from the Redux store: it keeps a list of result
 * tabs, the selected tab and a detail drawing control in step with the check results and drawing
 * settings in SMemberState. The constructor subscribes to the store, and each relevant state
 * change runs OnStoreChanged, which rebuilds the drawing through GetDrawingControl and then fills
 * Results either with concrete tabs from GetConcreteResults or with steel tabs reused by solver
 * type. Changing SelectedIndex on a concrete tab set dispatches new concrete drawing settings,
 * which comes back through the subscription. The ComponentSwitched flag in those settings stops
 * that round trip from rebuilding the tabs the user just picked.
 */
using AnalysisModel;
using CI.ControlLibraryWpf.Controls;
using static CI.ControlLibraryWpf.SceneControl2D;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using CI.SceneDrw2D;
using GALVENO.Services.CheckResults;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI;
using SyneLin.Common.PlugIn;
using SyneLin.Connections.Structure;
using SyneLin.WsLibCssService;
using PrideZa.SMember.Services;
using PrideZa.SMember.Utils;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using Redux;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Controls;

namespace PrideZa.SMember.ViewModels.Results
{
	/// <summary>
	/// View model whose Results collection and SelectedIndex back the tab list, and whose
	/// MyDetailDrawing holds the 2D control shown next to it; all of them are written from the
	/// store subscription.
	/// </summary>
	public class ResultsDataViewModel : ReduxViewModelBase
	{
		private int selectedIndex;

		private Control myDetailDrawing;

		public ObservableCollection<ResultTypeViewModel> Results { get; } = new ObservableCollection<ResultTypeViewModel>();

		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				// OnSelectedIndexChanged is passed to SetProperty as the callback, so a tab change
				// can turn into a dispatched store action.
				SetProperty(ref selectedIndex, value, OnSelectedIndexChanged);
			}
		}

		/// <summary>
		/// Read straight from the store on each access, so OnStoreChanged raises a change notice
		/// for it by hand when the state moves on.
		/// </summary>
		public MaterialType AppViewProfile => store.GetState().GetAppStateNotPersistent().Profile;

		public Control MyDetailDrawing
		{
			get
			{
				return myDetailDrawing;
			}
			set
			{
				SetProperty(ref myDetailDrawing, value);
			}
		}

		/// <summary>
		/// Subscribing here means the first OnStoreChanged call, and with it the first fill of
		/// Results and MyDetailDrawing, comes from the store subscription and not from this
		/// constructor.
		/// </summary>
		public ResultsDataViewModel(Redux.IStore<SMemberState> store)
			: base(store, null)
		{
			SubscribeStoreChanges();
		}

		/// <summary>
		/// Maps the selected tab to a concrete section component, and only for concrete profiles
		/// using the NLA or 3D SLS analysis, where GetConcreteResults builds the bending tab at
		/// index 0 and the shear tab at index 1.
		/// </summary>
		private void OnSelectedIndexChanged()
		{
			SMemberState sMemberState = store.GetState();
			ResultsDrawingSetup rds = sMemberState.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent();
			// A negative index arrives while the collection is being cleared or refilled, and
			// steel profiles have no component to switch, so both cases leave the store alone.
			if (selectedIndex < 0 || AppViewProfile != MaterialType.Concrete)
			{
				return;
			}
			SetupAnalysisType analysisType = rds.GetSetupAnalysisType();
			if (analysisType.AnalysisType != SolverAnalysisType.ConcreteNla && analysisType.AnalysisType != SolverAnalysisType.ConcreteSlsSls3D)
			{
				return;
			}
			// Index 0 gives Bending and any other index gives ShearTorsion; for example selecting
			// index 1 in the two-tab set asks for ShearTorsion.
			SectionResultComponent component = (selectedIndex == 0) ? SectionResultComponent.Bending : SectionResultComponent.ShearTorsion;
			// Dispatching only on a real change keeps a store update, which sets SelectedIndex
			// again, from dispatching the same settings in a loop.
			if (rds.GetConcreteDrawingSettings().DesignResultsType != component)
			{
				ConcreteDrawingSettings current = sMemberState.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent().GetConcreteDrawingSettings();
				// A new settings object is built from the listed fields of the current one, so
				// only the component and the flag change; ComponentSwitched = true tells
				// OnStoreChanged to keep the present tabs instead of replacing them.
				ConcreteDrawingSettings activeDrawingType = new ConcreteDrawingSettings
				{
					ActiveDrawingType = current.ActiveDrawingType,
					ActiveDrawingConfig = current.ActiveDrawingConfig,
					ComponentSwitched = true,
					ResultsLevel = current.ResultsLevel,
					DesignResultsValueType = current.DesignResultsValueType,
					DesignResultsType = component
				};
				store.Dispatch(ResultsDrawingActions.SetConcreteDrawingSettings(activeDrawingType));
			}
		}

		/// <summary>
		/// Builds a fresh detail control for the current analysis type on every call; the drawing
		/// control and its scene are never reused between store changes.
		/// </summary>
		private Control GetDrawingControl()
		{
			SMemberState state = store.GetState();
			ConcreteDrawingSettings activeDrawingConfiguration = state.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent().GetConcreteDrawingSettings();
			switch (state.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent().GetSetupAnalysisType().AnalysisType)
			{
			case SolverAnalysisType.ConcreteNla:
			{
				// With a CRB result present the view shows result and legend as two scenes;
				// without one it falls back to an empty navigable 2D drawing.
				if (state.GetResultsNotPersistent()?.GetSMemberCheckResults()?.CrbResult != null)
				{
					GetDetailSceneForConcreteNLA(state, out var scene3, out var legend3);
					TwoScene2DControl twoScene2DControl3 = new TwoScene2DControl();
					twoScene2DControl3.ResultsScene = scene3;
					twoScene2DControl3.LegendScene = legend3;
					return twoScene2DControl3;
				}
				Drawing2DControl drawing2DControl3 = new Drawing2DControl();
				drawing2DControl3.SceneControl.ShowStatusCoord = StatusCoordShape.Relative;
				drawing2DControl3.SceneControl.DefaultAction = ToolbarAction.Navigation;
				return drawing2DControl3;
			}
			case SolverAnalysisType.ConcreteSlsSls3D:
			{
				// The 3D SLS case uses the Crb2C result as its guard but gets its scenes from the
				// same helper as the NLA case, which reads the presentation data from the state.
				if (state.GetResultsNotPersistent()?.GetSMemberCheckResults()?.Crb2CResult != null)
				{
					GetDetailSceneForConcreteNLA(state, out var scene4, out var legend4);
					TwoScene2DControl twoScene2DControl4 = new TwoScene2DControl();
					twoScene2DControl4.ResultsScene = scene4;
					twoScene2DControl4.LegendScene = legend4;
					return twoScene2DControl4;
				}
				Drawing2DControl drawing2DControl4 = new Drawing2DControl();
				drawing2DControl4.SceneControl.ShowStatusCoord = StatusCoordShape.Relative;
				drawing2DControl4.SceneControl.DefaultAction = ToolbarAction.Navigation;
				return drawing2DControl4;
			}
			case SolverAnalysisType.ConcreteSlsSls:
			{
				Drawing2DControl drawing2DControl2 = new Drawing2DControl();
				drawing2DControl2.SceneControl.ShowStatusCoord = StatusCoordShape.Relative;
				drawing2DControl2.SceneControl.DefaultAction = ToolbarAction.Navigation;
				return drawing2DControl2;
			}
			case SolverAnalysisType.ConcreteUls:
			{
				// The scene stays null when the input model has no substructure member, and the
				// provider below then passes null on to the control.
				Scene2D scene = null;
				IDesignMemberInSubStructure currentMember = state.GetInputModel()?.GetSubStructure()?.GetGeometry()?.GetMembersInSubstructures().First();
				if (currentMember != null)
				{
					// A scene from plugin data is tried only for substructures with a control
					// section. The data is loaded from a folder under the project working
					// directory, named after the input model, before the scene is asked for by the
					// active drawing config and type.
					if (state.GetInputModel().GetStructureModelType() == StructureModelType.SubStructureWithControlSection && state.GetResultsNotPersistent() != null)
					{
						if (state.GetResultsNotPersistent().PluginData != null)
						{
							string dataPath = Path.Combine(Path.Combine(state.GetProjectNotPersistent().WorkingDirectory, state.GetInputModel().Name), Page.UpdateDirectory(33867));
							state.GetResultsNotPersistent().PluginData.Load(dataPath);
							scene = state.GetResultsNotPersistent().PluginData.GetScene(activeDrawingConfiguration.ActiveDrawingConfig, activeDrawingConfiguration.ActiveDrawingType);
						}
					}
					// Falls back to a control section scene of the first member when the plugin
					// gave no scene or was not consulted.
					if (scene == null)
					{
						scene = SceneFactory.CreateControlSectionScene(store, currentMember.Member.Id, -1, false, -1);
					}
				}
				Drawing2DControl drawing2DControl5 = new Drawing2DControl();
				drawing2DControl5.SceneControl.ShowStatusCoord = StatusCoordShape.Relative;
				drawing2DControl5.SceneControl.DefaultAction = ToolbarAction.Navigation;
				// The provider lambda captures the local scene, so the control always receives the
				// scene chosen above whenever it asks for one.
				drawing2DControl5.SetSceneProvider(action => action(scene), FlagAlignment.Left);
				return drawing2DControl5;
			}
			default:
			{
				Drawing2DControl drawing2DControl = new Drawing2DControl();
				drawing2DControl.SceneControl.ShowStatusCoord = StatusCoordShape.Relative;
				drawing2DControl.SceneControl.DefaultAction = ToolbarAction.Navigation;
				return drawing2DControl;
			}
			}
		}

		/// <summary>
		/// Yields empty result and legend scenes unless a detailed value of a bending or shear
		/// component is to be drawn in detail rendering mode. The callers always get two non-null
		/// scenes either way.
		/// </summary>
		private void GetDetailSceneForConcreteNLA(SMemberState state, out Scene2D resultScene, out Scene2D legend)
		{
			CheckValueType checkValueType;
			ConcreteDrawingSettings drawingSettings = state.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent().GetConcreteDrawingSettings();
			// Overview, no result level, or any rendering mode other than Detail leaves nothing to
			// draw, so empty scenes are returned early.
			if (drawingSettings.DesignResultsValueType == ConcretePresentationValueType.Overview
				|| drawingSettings.ResultsLevel == ResultsLevel.None
				|| state.GetAppStateNotPersistent().GetViewSettings().RenderingMode != RenderingMode.Detail)
			{
				resultScene = new Scene2D();
				legend = new Scene2D();
				return;
			}
			// EpsilonL is the value drawn when no presentation value type is set.
			checkValueType = CheckValueType.EpsilonL;
			if (drawingSettings.DesignResultsValueType != ConcretePresentationValueType.Undefined)
			{
				// Maps by enum member name, so a presentation value type named X becomes the
				// CheckValueType named X. Enum.Parse throws if CheckValueType has no member of
				// that name.
				checkValueType = (CheckValueType)Enum.Parse(typeof(CheckValueType), drawingSettings.DesignResultsValueType.ToString());
			}
			switch (drawingSettings.DesignResultsType)
			{
			case SectionResultComponent.Bending:
			{
				IPresentationData presentationData = state.GetPresentationData();
				int loadCaseId = state.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent().GetLoadCaseId();
				// The load case comes from the drawing setup, and the check value type is passed
				// both as the enum and as its name.
				presentationData.GetResultSceneForConcreteCore(loadCaseId, drawingSettings.ActiveDrawingConfig, checkValueType, checkValueType.ToString(), out resultScene, out legend);
				break;
			}
			case SectionResultComponent.ShearTorsion:
			{
				IPresentationData presentationData = state.GetPresentationData();
				int loadCaseId = state.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent().GetLoadCaseId();
				presentationData.GetResultSceneForConcreteShear(loadCaseId, drawingSettings.ActiveDrawingConfig, checkValueType, checkValueType.ToString(), out resultScene, out legend);
				break;
			}
			// Any other component gives empty scenes, so both out values are always assigned.
			default:
				resultScene = new Scene2D();
				legend = new Scene2D();
				break;
			}
		}

		protected override IDisposable SubsribeStoreChangesInternal(Redux.IStore<SMemberState> store)
		{
			// Anonymous types compare property by property, so OnStoreChanged fires only when the
			// results, the drawing setup, the concrete settings or the app state differ from the
			// last emitted state.
			return store.DistinctUntilChanged((SMemberState s) => new
				{
					Results = s.GetResultsNotPersistent(),
					DrawingSetup = s.GetAppStateNotPersistent()?.GetResultsDrawingSetupNotPersistent(),
					ConcreteSettings = s.GetAppStateNotPersistent()?.GetResultsDrawingSetupNotPersistent()?.GetConcreteDrawingSettings(),
					AppState = s.GetAppStateNotPersistent()
				})
				.Subscribe(OnStoreChanged);
		}

		/// <summary>
		/// The concrete path wins whenever concrete results exist. Otherwise missing steel results
		/// reduce the list to the Empty placeholder, and present ones add or refresh one tab per
		/// steel solver type.
		/// </summary>
		private void OnStoreChanged(SMemberState state)
		{
			SMemberCheckResults sMemberResults = state.GetResultsNotPersistent()?.GetSMemberCheckResults();
			RaisePropertyChanged(nameof(AppViewProfile));
			// The drawing is replaced before the tabs change, so setting SelectedIndex below,
			// which may dispatch again, works against the new drawing.
			MyDetailDrawing = GetDrawingControl();
			if (ConcreteResultsAvailable())
			{
				ResultsDrawingSetup rds = state.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent();
				int lastSelection = SelectedIndex;
				IList<ResultTypeViewModel> concreteResults = GetConcreteResults();
				// A null list means no concrete tab set fits the current analysis type and
				// settings. A switched component keeps the existing tabs so the selection the user
				// made survives.
				if (concreteResults != null && !rds.GetConcreteDrawingSettings().ComponentSwitched)
				{
					Results.Clear();
					Results.AddRange(concreteResults);
					// Clamps the old selection to the new list; for example going from the two-tab
					// bending/shear set at index 1 to a single Overview tab gives 1 > 0, so the
					// index becomes 0.
					SelectedIndex = (lastSelection > Results.Count - 1) ? (Results.Count - 1) : lastSelection;
				}
				// Tabs left over from another analysis type do not count as shown, so in that case
				// they are replaced by the placeholder.
				bool currentTypeShown = Results.Any((ResultTypeViewModel r) => r.SolverType == rds.GetSetupAnalysisType().AnalysisType);
				if (Results.Count == 0 || !currentTypeShown)
				{
					Results.Clear();
					Results.Add(ResultTypeViewModel.Empty);
					SelectedIndex = 0;
				}
			}
			else if (sMemberResults == null || sMemberResults.ClassicalResults == null && sMemberResults.NlaResults == null && sMemberResults.Plastic2DResult == null)
			{
				Results.Clear();
				Results.Add(ResultTypeViewModel.Empty);
				SelectedIndex = 0;
			}
			else
			{
				int selection = SelectedIndex;
				// The placeholder is removed first so it never sits beside real steel tabs.
				if (Results.Count == 1 && Results[0] == ResultTypeViewModel.Empty)
				{
					Results.Clear();
				}
				// The cast expects the structure model to be an ISteelStructureModel on this steel
				// path.
				IDictionary<int, string> memberNames = (state.GetStructureModel() as ISteelStructureModel).GetMemberNames();
				int loadCaseId = state.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent().GetLoadCaseId();
				if (sMemberResults.ClassicalResults != null)
				{
					// Each steel tab is found by solver type and reused, and only a missing one is
					// created; a newly added tab becomes the selection, so the last added type
					// ends up selected.
					ResultTypeViewModel classicalVm = Results.FirstOrDefault((ResultTypeViewModel r) => r.SolverType == SolverAnalysisType.SteelUls);
					if (classicalVm == null)
					{
						classicalVm = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.SteelUls);
						classicalVm.XamlResource = ResultTemplates.Classical;
						Results.Add(classicalVm);
						selection = Results.Count - 1;
					}
					// The content view model is rebuilt only when the result object itself
					// changed, while Update with the load case runs on every store change.
					if (classicalVm.Scene != sMemberResults.ClassicalResults)
					{
						classicalVm.Scene = sMemberResults.ClassicalResults;
						classicalVm.ContentViewModel = ResultsContentFactory.CreateClassical(store, sMemberResults.ClassicalResults, memberNames);
					}
					classicalVm.ContentViewModel.Update((object)loadCaseId);
				}
				if (sMemberResults.NlaResults != null)
				{
					ResultTypeViewModel nlaVm = Results.FirstOrDefault((ResultTypeViewModel r) => r.SolverType == SolverAnalysisType.SteelNla);
					if (nlaVm == null)
					{
						nlaVm = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.SteelNla);
						nlaVm.XamlResource = ResultTemplates.Nla;
						Results.Add(nlaVm);
						selection = Results.Count - 1;
					}
					if (nlaVm.Scene != sMemberResults.NlaResults)
					{
						nlaVm.Scene = sMemberResults.NlaResults;
						nlaVm.ContentViewModel = ResultsContentFactory.CreateNla(store, sMemberResults.NlaResults);
					}
					nlaVm.ContentViewModel.Update((object)loadCaseId);
				}
				if (sMemberResults.Plastic2DResult != null)
				{
					ResultTypeViewModel plasticVm = Results.FirstOrDefault((ResultTypeViewModel r) => r.SolverType == SolverAnalysisType.SteelPlastic);
					if (plasticVm == null)
					{
						plasticVm = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.SteelPlastic);
						plasticVm.XamlResource = ResultTemplates.Plastic;
						Results.Add(plasticVm);
						selection = Results.Count - 1;
					}
					if (plasticVm.Scene != sMemberResults.Plastic2DResult)
					{
						plasticVm.Scene = sMemberResults.Plastic2DResult;
						// The plastic content also receives the NLA results, which may be null
						// here.
						plasticVm.ContentViewModel = ResultsContentFactory.CreatePlastic(store, sMemberResults.Plastic2DResult, sMemberResults.NlaResults, memberNames);
					}
					plasticVm.ContentViewModel.Update((object)loadCaseId);
				}
				// Resets to the first tab when the kept selection points past the end of the list.
				if (selection >= Results.Count)
				{
					selection = 0;
				}
				SelectedIndex = selection;
			}
		}

		/// <summary>
		/// Concrete results count as available when the cross-section check dictionary has at least
		/// one entry, or when a CRB or Crb2C result exists; a null or empty dictionary alone gives
		/// false.
		/// </summary>
		private bool ConcreteResultsAvailable()
		{
			SMemberState state = store.GetState();
			Dictionary<int, ICheckResult1DKey> concreteCss = state.GetConcreteCssResults();
			if (concreteCss != null && concreteCss.Count > 0)
			{
				return true;
			}
			SMemberCheckResults checkResults = state.GetResultsNotPersistent()?.GetSMemberCheckResults();
			if (checkResults != null && (checkResults.CrbResult != null || checkResults.Crb2CResult != null))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds a new concrete tab set for the current analysis type, or returns null when that
		/// type has no usable results. For the ULS type it also returns null when the tab already
		/// exists and the component was only switched.
		/// </summary>
		private IList<ResultTypeViewModel> GetConcreteResults()
		{
			SMemberState appState = store.GetState();
			ResultsDrawingSetup rds = appState.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent();
			if (rds.GetSetupAnalysisType().AnalysisType == SolverAnalysisType.ConcreteUls)
			{
				Dictionary<int, ICheckResult1DKey> concreteCss = appState.GetConcreteCssResults();
				if (concreteCss != null && concreteCss.Count > 0)
				{
					ResultTypeViewModel existingVm = Results.FirstOrDefault((ResultTypeViewModel r) => r.SolverType == SolverAnalysisType.ConcreteUls);
					ConcreteDrawingSettings cssSettings = appState.GetAppStateNotPersistent().GetResultsDrawingSetupNotPersistent().GetConcreteDrawingSettings();
					// A new ULS tab is made if none exists or if the store change did not come
					// from a component switch.
					if (existingVm == null || !cssSettings.ComponentSwitched)
					{
						ResultTypeViewModel concreteVm = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteUls);
						concreteVm.XamlResource = Page.UpdateDirectory(33874);
						// Without an active drawing type the tab gets no content view model.
						if (cssSettings.ActiveDrawingType != ResultDrawingComponent.None)
						{
							concreteVm.ContentViewModel = ResultsContentFactory.CreateConcreteCss(store, cssSettings.ActiveDrawingType, appState.GetProjectNotPersistent().CrossSection.Drawing.ToSceneData(), concreteCss);
						}
						return new List<ResultTypeViewModel> { concreteVm };
					}
				}
			}
			if (rds.GetSetupAnalysisType().AnalysisType == SolverAnalysisType.ConcreteNla)
			{
				SMemberCheckResults nlaResults = appState.GetResultsNotPersistent()?.GetSMemberCheckResults();
				if (nlaResults?.CrbResult != null)
				{
					ConcreteDrawingSettings drawingSettings = rds.GetConcreteDrawingSettings();
					IList<IDesignMemberInSubStructure> listMembers = appState.GetInputModel().GetSubStructure().GetGeometry()
						.GetMembersInSubstructures();
					IStructureLoadCase loadCase = appState.GetInputModel().GetSubStructure().GetLoading().GetLoadCasesAndLoadGroups()
						.FirstOrDefault((IStructureLoadCase lc) => lc.Id == rds.GetLoadCaseId());
					string combinationInfo = loadCase?.GetCombination().ToCombinationInfo();
					// The calculation info is the load case name and its combination info joined
					// by two localized text pieces; it is empty when no load case or load group
					// matches the selected id.
					string calculationInfo = ((loadCase is null) ? string.Empty : $"{loadCase.Name}{Page.UpdateDirectory(21709)}{combinationInfo}{Page.UpdateDirectory(21714)}");
					switch (drawingSettings.DesignResultsValueType)
					{
					// Overview gives one summary tab, the four detail value types give one detail
					// tab, and any other value type gives the bending and shear pair that
					// OnSelectedIndexChanged maps by index.
					case ConcretePresentationValueType.Overview:
					{
						ResultTypeViewModel nlaVmSummary = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteNla);
						nlaVmSummary.XamlResource = ResultTemplates.ConcreteSummary;
						nlaVmSummary.ContentViewModel = ResultsContentFactory.CreateConcreteSummary(store, nlaResults.CrbResult.GetPresentationData(), listMembers, drawingSettings.ActiveDrawingConfig, rds.GetLoadCaseId(), calculationInfo);
						return new List<ResultTypeViewModel> { nlaVmSummary };
					}
					case ConcretePresentationValueType.StressLimitation:
					case ConcretePresentationValueType.CrackWidth:
					case ConcretePresentationValueType.Deflection:
					case ConcretePresentationValueType.Stiffness:
					{
						ResultTypeViewModel nlaVmDetail = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteNla);
						nlaVmDetail.XamlResource = ResultTemplates.ConcreteDetail;
						nlaVmDetail.ContentViewModel = ResultsContentFactory.CreateConcreteDetail(store, SolverAnalysisType.ConcreteNla, listMembers, rds.GetLoadCaseId(), calculationInfo);
						return new List<ResultTypeViewModel> { nlaVmDetail };
					}
					default:
					{
						ResultTypeViewModel nlaVmBM = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteNla);
						nlaVmBM.XamlResource = ResultTemplates.ConcreteBending;
						nlaVmBM.ContentViewModel = ResultsContentFactory.CreateConcreteBending(store, nlaResults.CrbResult.GetPresentationData(), listMembers, drawingSettings.ActiveDrawingConfig, rds.GetLoadCaseId(), calculationInfo);
						ResultTypeViewModel nlaVmST = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteNla);
						nlaVmST.XamlResource = ResultTemplates.ConcreteShear;
						nlaVmST.ContentViewModel = ResultsContentFactory.CreateConcreteShear(store, nlaResults.CrbResult.GetPresentationData(), listMembers, drawingSettings.ActiveDrawingConfig, rds.GetLoadCaseId(), calculationInfo);
						return new List<ResultTypeViewModel> { nlaVmBM, nlaVmST };
					}
					}
				}
			}
			// The ULS/SLS concrete type shows the steel NLA results with the NLA template.
			if (rds.GetSetupAnalysisType().AnalysisType == SolverAnalysisType.ConcreteSlsSls)
			{
				SMemberCheckResults sMemberCheckResults = appState.GetResultsNotPersistent()?.GetSMemberCheckResults();
				if (sMemberCheckResults?.NlaResults != null)
				{
					ResultTypeViewModel nlaVm = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteSlsSls);
					nlaVm.XamlResource = ResultTemplates.Nla;
					nlaVm.ContentViewModel = ResultsContentFactory.CreateNla(store, sMemberCheckResults.NlaResults);
					return new List<ResultTypeViewModel> { nlaVm };
				}
			}
			if (rds.GetSetupAnalysisType().AnalysisType == SolverAnalysisType.ConcreteSlsSls3D)
			{
				SMemberCheckResults res = appState.GetResultsNotPersistent()?.GetSMemberCheckResults();
				if (res?.Crb2CResult != null)
				{
					ConcreteDrawingSettings drawingSettings2 = rds.GetConcreteDrawingSettings();
					IList<IDesignMemberInSubStructure> listMembers2 = appState.GetInputModel().GetSubStructure().GetGeometry()
						.GetMembersInSubstructures();
					IStructureLoadCase loadCase2 = appState.GetInputModel().GetSubStructure().GetLoading().GetLoadCasesAndLoadGroups()
						.FirstOrDefault((IStructureLoadCase lc) => lc.Id == rds.GetLoadCaseId());
					string combinationInfo2 = loadCase2?.GetCombination().ToCombinationInfo();
					// Built the same way as the NLA calculation info, but for the load case found
					// again for the 3D SLS branch.
					string calculationInfo2 = ((loadCase2 is null) ? string.Empty : $"{loadCase2.Name}{Page.UpdateDirectory(21709)}{combinationInfo2}{Page.UpdateDirectory(21714)}");
					// Same choice of tabs as the NLA branch, built from the Crb2C presentation
					// data.
					switch (drawingSettings2.DesignResultsValueType)
					{
					case ConcretePresentationValueType.Overview:
					{
						ResultTypeViewModel crb2CVmSummary = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteSlsSls3D);
						crb2CVmSummary.XamlResource = ResultTemplates.ConcreteSummary;
						crb2CVmSummary.ContentViewModel = ResultsContentFactory.CreateConcreteSummary(store, res.Crb2CResult.GetPresentationData(), listMembers2, drawingSettings2.ActiveDrawingConfig, rds.GetLoadCaseId(), calculationInfo2);
						return new List<ResultTypeViewModel> { crb2CVmSummary };
					}
					case ConcretePresentationValueType.StressLimitation:
					case ConcretePresentationValueType.CrackWidth:
					case ConcretePresentationValueType.Deflection:
					case ConcretePresentationValueType.Stiffness:
					{
						ResultTypeViewModel crb2CVmDetail = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteSlsSls3D);
						crb2CVmDetail.XamlResource = ResultTemplates.ConcreteDetail;
						crb2CVmDetail.ContentViewModel = ResultsContentFactory.CreateConcreteDetail(store, SolverAnalysisType.ConcreteSlsSls3D, listMembers2, rds.GetLoadCaseId(), calculationInfo2);
						return new List<ResultTypeViewModel> { crb2CVmDetail };
					}
					default:
					{
						ResultTypeViewModel crb2CVmBM = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteSlsSls3D);
						crb2CVmBM.XamlResource = ResultTemplates.ConcreteBending;
						crb2CVmBM.ContentViewModel = ResultsContentFactory.CreateConcreteBending(store, res.Crb2CResult.GetPresentationData(), listMembers2, drawingSettings2.ActiveDrawingConfig, rds.GetLoadCaseId(), calculationInfo2);
						ResultTypeViewModel crb2CVmST = ResultsDataViewModelExtensions.CreateViewModel(SolverAnalysisType.ConcreteSlsSls3D);
						crb2CVmST.XamlResource = ResultTemplates.ConcreteShear;
						crb2CVmST.ContentViewModel = ResultsContentFactory.CreateConcreteShear(store, res.Crb2CResult.GetPresentationData(), listMembers2, drawingSettings2.ActiveDrawingConfig, rds.GetLoadCaseId(), calculationInfo2);
						return new List<ResultTypeViewModel> { crb2CVmBM, crb2CVmST };
					}
					}
				}
			}
			// Reached when the analysis type is none of the four concrete types or its results are
			// missing, so OnStoreChanged keeps the current tabs and checks them for the
			// placeholder.
			return null;
		}
	}
}
