/*
 * Turns ribbon choices on the design and check tabs into updates of the Redux store, and mirrors
 * store changes back into bindable properties. Most setters store the new value and then call
 * OnChangedDrawingSetups, which copies every view-model field into clones of the drawing and
 * results setups and dispatches both together. OnStateChanged runs when a watched slice of state
 * changes and writes the backing fields directly, so no setter callback dispatches again.
 * Calculation runs through CalculateCommand and OnCalculate; for concrete members,
 * OnCalculationFinished can chain into CheckAllCommand, which runs the external cross-section
 * check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shell;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using CI.Common.Store.Actions;
using CI.Common.Store.History;
using CI.ProjectData;
using GALVENO.Results;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using GALVENO.UI;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Services.Concrete.Results;
using CI.Units;
using SyneLin.WsBase.PlugIn.Framework;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.SettingsUI;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using PrideZa.Structure.Services;
using Redux;

namespace PrideZa.SMember.ViewModels.Ribbon;

public abstract class DesignAndCheckTabsViewModel : ReduxViewModelBase
{
	protected readonly ICheckService checkService;

	protected readonly ICalculationService calculationService;

	/// <summary>
	/// Rendering mode that OnChangedDrawingSetups sends to the store; several setters change it
	/// directly before they dispatch.
	/// </summary>
	protected GALVENO.UI.RenderingMode renderingMode;

	protected AnalysisModel.SolverAnalysisType analysisType;

	private readonly IStateHistory<SMemberState> stateHistory;

	private bool displayConnectionLabel;

	private bool displayMemberLabel;

	private bool displayPlateLabel;

	private bool drawBeamLcs;

	private bool isBusy;

	private ResultsType resultsType;

	private int loadCaseId;

	private InternalForces1D internalForces1DComponent;

	private DisplacementVectorSum1D displacementVectorSumComponent;

	private MaterialType appViewProfile;

	private bool drawReactions;

	private bool drawInternalForces;

	private bool displacementVectorSum;

	private LabelType drawnLabel;

	private bool withProthesis;

	private PrideZa.Structure.StructureModelType modelType;

	private ConcreteAnalysisType concreteAnalysisType;

	private readonly IEventAggregator eventAggregator;

	private CheckResultInx calculationType;

	private bool existsRcsResults;

	private IExternalCheckService externalCheckService;

	private readonly IAppSettingsEditor SettingsEditor;

	private readonly ITelemetryService telemetryService;

	private ConcretePresentationValueType concreteCheckResultType;

	/// <summary>
	/// Rendering mode last seen while the Design tab was selected; ConcreteAnalysisType puts it
	/// back when the chosen analysis has no results to show.
	/// </summary>
	private GALVENO.UI.RenderingMode design_LastRenderingMode;

	public ObservableCollection<ListItemData> LoadCases { get; } = new ObservableCollection<ListItemData>();


	public AnalysisModel.SolverAnalysisType AnalysisType
	{
		get
		{
			return analysisType;
		}
		set
		{
			// The callback writes the resultsType, renderingMode and concreteCheckResultType
			// fields rather than their properties, so their setters do not run; the single
			// dispatch comes from OnChangedDrawingSetups at the end.
			SetProperty(ref analysisType, value, delegate
			{
				SMemberState state = store.GetState();
				switch (analysisType)
				{
				case AnalysisModel.SolverAnalysisType.EN1993NativeGMNA:
				case AnalysisModel.SolverAnalysisType.EN1993NativeGMNIA:
					concreteCheckResultType = ConcretePresentationValueType.Normal;
					break;
				case AnalysisModel.SolverAnalysisType.EN1993NativeLBA:
				{
					// LBA shows buckling modes only if stability results exist; otherwise the
					// results view is cleared, and a script rendering mode falls back to NoModel.
					// Other analysis types leave the presentation fields as they are.
					if (state.Results.CheckResults?.StabilityResults != null)
					{
						renderingMode = GALVENO.UI.RenderingMode.VisualElementsWithScripts;
						resultsType = ResultsType.BucklingModes;
						concreteCheckResultType = ConcretePresentationValueType.StabilityMode;
					}
					else
					{
						renderingMode = ((renderingMode != GALVENO.UI.RenderingMode.VisualElementsWithScripts) ? renderingMode : GALVENO.UI.RenderingMode.NoModel);
						concreteCheckResultType = ConcretePresentationValueType.NotApplied;
						resultsType = ResultsType.NoResults;
					}
					break;
				}
				}
				OnChangedDrawingSetups();
			}, "AnalysisType");
		}
	}

	public bool AreResults => AppStateNotPersistentExtensions.GetCalculationAreResults(AnalysisType, store.GetState());

	public DelegateCommand CalculateCommand { get; }

	public ICommand SharedSettingsCommand { get; }

	public ICommand CheckAllCommand { get; }

	public bool DisplayConnectionLabel
	{
		get
		{
			return displayConnectionLabel;
		}
		set
		{
			SetProperty(ref displayConnectionLabel, value, OnChangedDrawingSetups, "DisplayConnectionLabel");
		}
	}

	public bool DisplayMemberLabel
	{
		get
		{
			return displayMemberLabel;
		}
		set
		{
			SetProperty(ref displayMemberLabel, value, OnChangedDrawingSetups, "DisplayMemberLabel");
		}
	}

	public bool DisplayPlateLabel
	{
		get
		{
			return displayPlateLabel;
		}
		set
		{
			SetProperty(ref displayPlateLabel, value, OnChangedDrawingSetups, "DisplayPlateLabel");
		}
	}

	public bool DrawBeamLcs
	{
		get
		{
			return drawBeamLcs;
		}
		set
		{
			SetProperty(ref drawBeamLcs, value, OnChangedDrawingSetups, "DrawBeamLcs");
		}
	}

	public bool IsBusy
	{
		get
		{
			return isBusy;
		}
		set
		{
			SetProperty(ref isBusy, value, "IsBusy");
		}
	}

	public ResultsType ResultsType
	{
		get
		{
			return resultsType;
		}
		set
		{
			// NoResults also resets the check index to Member; NoResults and AllResults draw no
			// model, and every specific result type draws visual elements with scripts.
			SetProperty(ref resultsType, value, delegate
			{
				if (value == ResultsType.NoResults)
				{
					calculationType = CheckResultInx.Member;
				}
				if (value == ResultsType.NoResults || value == ResultsType.AllResults)
				{
					renderingMode = GALVENO.UI.RenderingMode.NoModel;
				}
				else
				{
					renderingMode = GALVENO.UI.RenderingMode.VisualElementsWithScripts;
				}
				OnChangedDrawingSetups();
			}, "ResultsType");
		}
	}

	public CheckResultInx CalculationType
	{
		get
		{
			return calculationType;
		}
		set
		{
			SetProperty(ref calculationType, value, delegate
			{
				// Any non-member check index forces AllResults through the ResultsType setter,
				// which dispatches on its own before the call below.
				if (value != CheckResultInx.Member)
				{
					ResultsType = ResultsType.AllResults;
				}
			}, "CalculationType");
			// This sits outside the SetProperty callback, so it dispatches even when the value did
			// not change.
			OnChangedDrawingSetups();
		}
	}

	public bool IsWithProthesis
	{
		get
		{
			return withProthesis;
		}
		set
		{
			SetProperty(ref withProthesis, value, delegate
			{
				// Checked maps to the Cm structure model and unchecked to Cs.
				store.Dispatch(InputModelActions.SetStructureModel(IsWithProthesis ? PrideZa.Structure.StructureModelType.Cm : PrideZa.Structure.StructureModelType.Cs));
			}, "IsWithProthesis");
		}
	}

	public PrideZa.Structure.StructureModelType ModelType
	{
		get
		{
			return modelType;
		}
		set
		{
			SetProperty(ref modelType, value, delegate
			{
				try
				{
					SMemberState state = store.GetState();
					// All actions are gathered into one sequence and dispatched once, so the store
					// never holds a new model type with an old results setup.
					ActionSequence actions = new ActionSequence(InputModelActions.SetStructureModel(modelType));
					if (value == PrideZa.Structure.StructureModelType.Member)
					{
						// The concreteAnalysisType field is set directly, so the
						// ConcreteAnalysisType setter and its own dispatch do not run here. Member
						// pairs with LA and the EN1993Native solver, and Cm with CSFM2D and the
						// CSFM solver; results are cleared in both cases.
						concreteAnalysisType = ConcreteAnalysisType.LA;
						ResultsDrawingSetup setup2 = state.App.ResultsDrawingSetup.Clone();
						setup2.SetupAnalysisType = new SetupAnalysisType
						{
							AnalysisType = AnalysisModel.SolverAnalysisType.EN1993Native,
							ModelType = value
						};
						setup2.ResultsType = ResultsType.NoResults;
						actions = actions.Append(ResultsDrawingSetupActions.Update(setup2));
					}
					if (value == PrideZa.Structure.StructureModelType.Cm)
					{
						concreteAnalysisType = ConcreteAnalysisType.CSFM2D;
						ResultsDrawingSetup setup3 = state.App.ResultsDrawingSetup.Clone();
						setup3.SetupAnalysisType = new SetupAnalysisType
						{
							AnalysisType = AnalysisModel.SolverAnalysisType.CSFM,
							ModelType = value
						};
						setup3.ResultsType = ResultsType.NoResults;
						actions = actions.Append(ResultsDrawingSetupActions.Update(setup3));
					}
					object selectedItem = state.SelectedItem;
					// A selected reinforcement group is replaced by the first design member of the
					// substructure when switching to Member, as long as the group's design member
					// is part of that substructure.
					if (selectedItem != null && selectedItem is IReinforcementGroup)
					{
						IReinforcementGroup reinforcementGroup = selectedItem as IReinforcementGroup;
						IDesignMemberInSubStructure designMemberInSubStructure = state.InputModel.SubStructure?.Geometry?.DesignMembers.FirstOrDefault((IDesignMemberInSubStructure item) => item.DesignMember == reinforcementGroup.DesignMember);
						if (modelType == PrideZa.Structure.StructureModelType.Member && designMemberInSubStructure != null)
						{
							IDesignMemberInSubStructure designMemberInSubStructure2 = state.InputModel.SubStructure?.Geometry.DesignMemberList[0];
							actions = actions.Append(SelectedItemActions.SetSelectedItem(new SelectedItem(designMemberInSubStructure2.DesignMember, SelectedItemType.DesignMember, -1)));
						}
					}
					store.Dispatch(actions);
				}
				catch (Exception ex)
				{
					// A failure is only logged; the field keeps the new value even if nothing was
					// dispatched.
					ideaLogger.LogError("Model type change exception: ", ex);
				}
			}, "ModelType");
		}
	}

	public ConcreteAnalysisType ConcreteAnalysisType
	{
		get
		{
			return concreteAnalysisType;
		}
		set
		{
			SetProperty(ref concreteAnalysisType, value, delegate
			{
				SMemberState state = store.GetState();
				ResultsDrawingSetup session = state.App.ResultsDrawingSetup.Clone();
				DrawingSetup drawingSetup = state.App.DrawingSetup.Clone();
				// Each analysis maps to a solver analysis type, and AllResults is chosen only if
				// that solver already has results. LA also needs ExistsRcsResults, for example
				// EN1993Native results without RCS results give NoResults. Every value not listed,
				// such as CSFM2D, falls to CSFM.
				switch (value)
				{
				case ConcreteAnalysisType.LA:
					session.SetupAnalysisType = new SetupAnalysisType
					{
						AnalysisType = AnalysisModel.SolverAnalysisType.EN1993Native,
						ModelType = ModelType
					};
					session.ResultsType = (AppStateNotPersistentExtensions.GetCalculationAreResults(AnalysisModel.SolverAnalysisType.EN1993Native, state) && ExistsRcsResults) ? ResultsType.AllResults : ResultsType.NoResults;
					break;
				case ConcreteAnalysisType.GMNA:
					session.SetupAnalysisType = new SetupAnalysisType
					{
						AnalysisType = AnalysisModel.SolverAnalysisType.EN1993NativeGMNA,
						ModelType = ModelType
					};
					session.ResultsType = AppStateNotPersistentExtensions.GetCalculationAreResults(AnalysisModel.SolverAnalysisType.EN1993NativeGMNA, state) ? ResultsType.AllResults : ResultsType.NoResults;
					break;
				case ConcreteAnalysisType.LBA:
					session.SetupAnalysisType = new SetupAnalysisType
					{
						AnalysisType = AnalysisModel.SolverAnalysisType.EN1993NativeLBA,
						ModelType = ModelType
					};
					session.ResultsType = AppStateNotPersistentExtensions.GetCalculationAreResults(AnalysisModel.SolverAnalysisType.EN1993NativeLBA, state) ? ResultsType.AllResults : ResultsType.NoResults;
					break;
				case ConcreteAnalysisType.GMNIA:
					session.SetupAnalysisType = new SetupAnalysisType
					{
						AnalysisType = AnalysisModel.SolverAnalysisType.EN1993NativeGMNIA,
						ModelType = ModelType
					};
					session.ResultsType = AppStateNotPersistentExtensions.GetCalculationAreResults(AnalysisModel.SolverAnalysisType.EN1993NativeGMNIA, state) ? ResultsType.AllResults : ResultsType.NoResults;
					break;
				default:
					session.SetupAnalysisType = new SetupAnalysisType
					{
						AnalysisType = AnalysisModel.SolverAnalysisType.CSFM,
						ModelType = ModelType
					};
					session.ResultsType = AppStateNotPersistentExtensions.GetCalculationAreResults(AnalysisModel.SolverAnalysisType.CSFM, state) ? ResultsType.AllResults : ResultsType.NoResults;
					break;
				}
				// With nothing to show, a script rendering mode is replaced by the mode last used
				// on the Design tab.
				if (session.ResultsType == ResultsType.NoResults && drawingSetup.RenderingMode == GALVENO.UI.RenderingMode.VisualElementsWithScripts)
				{
					drawingSetup.RenderingMode = design_LastRenderingMode;
				}
				store.Dispatch(new ActionSequence(DrawingSetupActions.Update(drawingSetup)).Append(ResultsDrawingSetupActions.Update(session)));
			}, "ConcreteAnalysisType");
		}
	}

	public bool DrawReactions
	{
		get
		{
			return drawReactions;
		}
		set
		{
			SetProperty(ref drawReactions, value, OnChangedDrawingSetups, "DrawReactions");
		}
	}

	public ConcretePresentationValueType ConcreteCheckResultType
	{
		get
		{
			return concreteCheckResultType;
		}
		set
		{
			// renderingMode and resultsType are set before SetProperty so that the dispatch from
			// its callback already carries them. Each presentation value maps to one ResultsType,
			// and any value not listed maps to NoResults.
			renderingMode = GALVENO.UI.RenderingMode.VisualElementsWithScripts;
			switch (value)
			{
			case ConcretePresentationValueType.StrainCondition:
				resultsType = ResultsType.StrainPlain;
				break;
			case ConcretePresentationValueType.StrainReinforcement:
				resultsType = ResultsType.StrainRebar;
				break;
			case ConcretePresentationValueType.ConcreteStresses:
				resultsType = ResultsType.StressConcrete;
				break;
			case ConcretePresentationValueType.Reinforcement:
				resultsType = ResultsType.Reinforcement;
				break;
			case ConcretePresentationValueType.Normal:
				resultsType = ResultsType.AllResults;
				break;
			case ConcretePresentationValueType.StabilityMode:
				resultsType = ResultsType.StabilityMode;
				break;
			case ConcretePresentationValueType.DecisiveCapacity:
				resultsType = ResultsType.DecisiveCapacity;
				break;
			case ConcretePresentationValueType.CrackWidth:
				resultsType = ResultsType.CrackWidth;
				break;
			case ConcretePresentationValueType.CrackStrain:
				resultsType = ResultsType.CrackStrain;
				break;
			default:
				resultsType = ResultsType.NoResults;
				break;
			}
			SetProperty(ref concreteCheckResultType, value, OnChangedDrawingSetups, "ConcreteCheckResultType");
		}
	}

	public bool IsCalculationEnabled
	{
		get
		{
			// Non-concrete profiles can always calculate. Concrete needs the Member model together
			// with LA or GMNA, for example Cm with CSFM2D gives false.
			if (appViewProfile != MaterialType.Concrete)
			{
				return true;
			}
			if (modelType == PrideZa.Structure.StructureModelType.Member && (concreteAnalysisType == ConcreteAnalysisType.LA || concreteAnalysisType == ConcreteAnalysisType.GMNA))
			{
				return true;
			}
			return false;
		}
	}

	public bool DrawInternalForces
	{
		get
		{
			return drawInternalForces;
		}
		set
		{
			SetProperty(ref drawInternalForces, value, OnChangedInternalForces, "DrawInternalForces");
		}
	}

	public InternalForces1D InternalForces1DComponent
	{
		get
		{
			return internalForces1DComponent;
		}
		set
		{
			SetProperty(ref internalForces1DComponent, value, OnChangedDrawingSetups, "InternalForces1DComponent");
		}
	}

	public bool DisplacementVectorSum
	{
		get
		{
			return displacementVectorSum;
		}
		set
		{
			SetProperty(ref displacementVectorSum, value, OnChangedDisplacementVectorSum, "DisplacementVectorSum");
		}
	}

	public DisplacementVectorSum1D DisplacementVectorSumComponent
	{
		get
		{
			return displacementVectorSumComponent;
		}
		set
		{
			SetProperty(ref displacementVectorSumComponent, value, OnChangedDrawingSetups, "DisplacementVectorSumComponent");
		}
	}

	public int LoadCaseId
	{
		get
		{
			return loadCaseId;
		}
		set
		{
			SetProperty(ref loadCaseId, value, OnChangedDrawingSetups, "LoadCaseId");
		}
	}

	public LabelType DrawnLabel
	{
		get
		{
			return drawnLabel;
		}
		set
		{
			SetProperty(ref drawnLabel, value, OnChangedDrawingSetups, "DrawnLabel");
		}
	}

	public MaterialType AppViewProfile
	{
		get
		{
			return appViewProfile;
		}
		set
		{
			SetProperty(ref appViewProfile, value, "AppViewProfile");
		}
	}

	public DelegateCommand<int?> UndoRedoCommand { get; }

	private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("smember.designandcheck", LoggerCreationOptions.None);

	public virtual bool ExistsInternalForces
	{
		get
		{
			// LBA never offers internal forces. GMNA and GMNIA check their own results, and every
			// other analysis type checks EN1993Native results.
			switch (analysisType)
			{
			case AnalysisModel.SolverAnalysisType.EN1993NativeLBA:
				return false;
			case AnalysisModel.SolverAnalysisType.EN1993NativeGMNA:
				return AppStateNotPersistentExtensions.GetCalculationAreResults(AnalysisModel.SolverAnalysisType.EN1993NativeGMNA, store.GetState());
			case AnalysisModel.SolverAnalysisType.EN1993NativeGMNIA:
				return AppStateNotPersistentExtensions.GetCalculationAreResults(AnalysisModel.SolverAnalysisType.EN1993NativeGMNIA, store.GetState());
			default:
				return AppStateNotPersistentExtensions.GetCalculationAreResults(AnalysisModel.SolverAnalysisType.EN1993Native, store.GetState());
			}
		}
	}

	public bool ExistsRcsResults
	{
		get
		{
			return existsRcsResults;
		}
		set
		{
			SetProperty(ref existsRcsResults, value, OnChangedDrawingSetups, "ExistsRcsResults");
		}
	}

	protected DesignAndCheckTabsViewModel(IStore<SMemberState> store, ICalculationService calculationService, ICheckService checkService, IExternalCheckService externalCheckService, IStateHistory<SMemberState> stateHistory, IEventAggregator ea, IDialogService dialogService, IAppSettingsEditor settingsEditor, ITelemetryService telemetryService)
		: base(store, dialogService)
	{
		this.stateHistory = stateHistory;
		this.checkService = checkService;
		eventAggregator = ea;
		this.calculationService = calculationService;
		this.externalCheckService = externalCheckService;
		SettingsEditor = settingsEditor;
		this.telemetryService = telemetryService;
		// The parameter is a history step: positive values redo, all others undo, as
		// IsStepPossible decides.
		UndoRedoCommand = new DelegateCommand<int?>(DoStep, IsStepPossible);
		TaskScheduler currentSynchronizationContext = TaskScheduler.FromCurrentSynchronizationContext();
		// The command is disabled while IsBusy is true; OnStateChanged refreshes IsBusy from
		// IsCalculationRunning and re-queries this command.
		CalculateCommand = new DelegateCommand(async delegate
		{
			await OnCalculate(store, calculationService, checkService, telemetryService);
		}, () => !IsBusy);
		// Only these five values are compared, so OnStateChanged runs when one of them differs
		// from its previous value and not on every store change.
		store.DistinctUntilChanged((SMemberState s) => new
		{
			s.App.DrawingSetup,
			s.Results,
			s.App.ResultsDrawingSetup,
			s.App.IsCalculationRunning,
			LoadCases = s.InputModel?.SubStructure?.Loading?.LoadCases
		}).Subscribe(OnStateChanged);
		SharedSettingsCommand = new DelegateCommand(delegate
		{
			try
			{
				SMemberState state = store.GetState();
				IAppSettingsEditor editor = ServiceLocator.Current.GetInstance<IAppSettingsEditor>();
				ISharedSettingsFactory settingsFactory = SharedSettingsFactoryProvider.GetFactory();
				CodeType codeType = state.Project.Settings.CodeType;
				bool useLicenceSettings = state.Project.Settings.UseLicenceSettings;
				// An unreadable unit system in the user settings falls back to the enum default.
				if (!Enum.TryParse<EUnitSystem>(Properties.Settings.Default.UnitSystem, out EUnitSystem unitSystem))
				{
					unitSystem = default(EUnitSystem);
				}
				// The settings file sits beside the project file and is named settings_1.xml,
				// because the format argument is the constant 1.
				string settingsPath = Path.Combine(state.ProjectFile.Location.DirectoryName, string.Format("settings_{0}.xml", 1));
				IAppSettings appSettings = settingsFactory.CreateAppSettings(codeType, unitSystem, useLicenceSettings, settingsPath);
				// The new settings are dispatched only when the editor returns true.
				if (editor.Edit(appSettings))
				{
					store.Dispatch(AppSettingsActions.SetAppSettings(appSettings));
				}
			}
			catch (Exception ex)
			{
				ideaLogger.LogError("Shared Settings exception: ", ex);
				dialogService.ShowError(ex.Message, Resource.CaptionError, null);
			}
		});
		CheckAllCommand = new DelegateCommand(async delegate
		{
			try
			{
				SMemberState joinedState = store.GetState();
				// Each design member of the substructure is passed on to build the RCS calculation
				// parameters.
				List<IDesignMemberInSubStructure> designMemberList = joinedState.InputModel?.SubStructure.Geometry.DesignMemberList.OfType<IDesignMemberInSubStructure>().ToList();
				IServiceLocator previousServiceLocator = ServiceLocator.Current;
				IRcsCalculationParameters arg = RcsCalculationParameters.Create(store, designMemberList, null);
				// Earlier RCS results are disposed and detached before the new check runs.
				if (joinedState.Results.RcsResults != null)
				{
					joinedState.Results.RcsResults.Dispose();
					joinedState.Results.RcsResults = null;
				}
				// With ConfigureAwait(false) the rest of this method may run off the UI thread, so
				// the service locator provider is reset to the one captured before, and the
				// property updates are marshalled through the application dispatcher.
				await store.Dispatch(OnCalculateCheck(arg)).ConfigureAwait(false);
				ServiceLocator.SetLocatorProvider(() => previousServiceLocator);
				Application.Current.Dispatcher.Invoke(delegate
				{
					// RCS results count only for a concrete member with results. Their presence
					// selects AllResults and the Rcs check index, and their absence selects
					// NoResults and Member; each setter dispatches in turn.
					ExistsRcsResults = AreResults && joinedState.IsConcreteMember;
					ResultsType = ExistsRcsResults ? ResultsType.AllResults : ResultsType.NoResults;
					CalculationType = ExistsRcsResults ? CheckResultInx.Rcs : CheckResultInx.Member;
				});
			}
			catch (Exception e)
			{
				ideaLogger.LogError("CheckAll command exception: ", e);
				dialogService.ShowError(e.Message, Resource.CaptionError, null);
			}
		}, () => !IsBusy);
	}

	protected void DoStep(int? step)
	{
		// A null step does nothing.
		if (!step.HasValue)
		{
			return;
		}
		store.Dispatch(StateHistoryEventArgsExtensions.DoAction(stateHistory, step.Value));
	}

	protected virtual async Task OnCalculate(IStore<SMemberState> store, ICalculationService calculationService, ICheckService checkService, ITelemetryService telemetryService)
	{
		// The progress reporter is disposed when the calculation ends, whether it succeeds or
		// fails.
		using (CalculationProgress progress = new CalculationProgress(eventAggregator, "", TaskbarItemProgressState.Indeterminate))
		{
			try
			{
				ideaLogger.LogDebug("Calculation started");
				// The current LA, GMNA, LBA and GMNIA models from the FEM results go to the
				// calculation; each one is null when there are no results.
				await store.CalculateAsync(calculationService, checkService, telemetryService, AnalysisType, store.GetState().Results?.FemResults?.LaModel, store.GetState().Results?.FemResults?.GmnaModel, store.GetState().Results?.FemResults?.LbaModel, store.GetState().Results?.FemResults?.GmniaModel, progress);
				// Runs only after a calculation that threw nothing.
				OnCalculationFinished();
			}
			catch (OperationCanceledException)
			{
				NotifyCancelException(store);
			}
			catch (AggregateException ex)
			{
				// A cancellation wrapped in an AggregateException is reported like a direct
				// cancellation if any inner exception is an OperationCanceledException.
				bool isCanceled = false;
				foreach (Exception innerException in ex.InnerExceptions)
				{
					if (innerException is OperationCanceledException)
					{
						isCanceled = true;
						break;
					}
				}
				if (isCanceled)
				{
					NotifyCancelException(store);
				}
				else
				{
					ideaLogger.LogError("Calculation failed: ", ex);
					// Any other failure shows its message and clears the running flag in one
					// dispatched sequence.
					store.Dispatch(new ActionSequence(CalculationActions.SetCalculationMessage(ex.Message)).Append(CalculationActions.SetCalculationRunning(false)));
				}
			}
			catch (Exception ex2)
			{
				ideaLogger.LogError("Calculation failed: ", ex2);
				store.Dispatch(new ActionSequence(CalculationActions.SetCalculationMessage(ex2.Message)).Append(CalculationActions.SetCalculationRunning(false)));
			}
		}
	}

	protected bool IsStepPossible(int? step)
	{
		int? stepValue = step;
		int threshold = 0;
		// A null step makes the comparison false, so null, zero and negative steps ask
		// CanUndoAction. For example, step 2 asks CanRedoAction and step -1 asks CanUndoAction.
		if (!(stepValue > threshold && step.HasValue))
		{
			return stateHistory.CanUndoAction;
		}
		return stateHistory.CanRedoAction;
	}

	protected static void NotifyCancelException(IStore<SMemberState> store)
	{
		ideaLogger.LogDebug("User cancel Calculation");
		// Shows the cancel message and clears the running flag in one dispatched sequence.
		store.Dispatch(new ActionSequence(CalculationActions.SetCalculationMessage(Resource.CalculationCanceled)).Append(CalculationActions.SetCalculationRunning(false)));
	}

	protected virtual void OnCalculationFinished()
	{
		SMemberState state = store.GetState();
		// The follow-up check runs only for the concrete profile with an EN1993Native setup, and
		// any error-level non-conformity issue stops it.
		if (state.App.MaterialServiceProfile == MaterialType.Concrete)
		{
			ResultsDrawingSetup session = state.App.ResultsDrawingSetup;
			SetupAnalysisType setupAnalysisType = session.SetupAnalysisType;
			AnalysisModel.SolverAnalysisType val = setupAnalysisType.AnalysisType;
			if (val == AnalysisModel.SolverAnalysisType.EN1993Native)
			{
				IEnumerable<INonConformityIssue> nonConformityIssues = state.NonConformityIssues;
				if (nonConformityIssues.Any((INonConformityIssue nc) => nc.Severity == NonConformitySeverity.Error))
				{
					return;
				}
				ICommand executeCommand = CheckAllCommand;
				// The command is started through ICommand.Execute, so this method returns without
				// waiting for the check.
				executeCommand.Execute(null);
			}
		}
	}

	private void OnChangedDisplacementVectorSum()
	{
		ResultsDrawingSetup setup = store.GetState().App.ResultsDrawingSetup.Clone();
		// Displacements and internal forces are never drawn together, so turning displacements on
		// or off also turns internal forces off.
		setup.DrawInternalForces = false;
		setup.DrawDisplacements = DisplacementVectorSum;
		store.Dispatch(ResultsDrawingSetupActions.Update(setup));
	}

	private void OnChangedInternalForces()
	{
		ResultsDrawingSetup setup = store.GetState().App.ResultsDrawingSetup.Clone();
		setup.DrawInternalForces = DrawInternalForces;
		// Turning internal forces on or off always turns displacements off, the mirror of
		// OnChangedDisplacementVectorSum.
		setup.DrawDisplacements = false;
		store.Dispatch(ResultsDrawingSetupActions.Update(setup));
	}

	private void OnChangedDrawingSetups()
	{
		SMemberState state = store.GetState();
		// Does nothing until a session exists.
		if (state.Session == null)
		{
			return;
		}
		// The current setups are cloned, overwritten with the view-model fields and dispatched as
		// one sequence, so the store stays unchanged until both are ready.
		DrawingSetup drawingState = state.App.DrawingSetup.Clone();
		drawingState.DisplayConnectionLabel = DisplayConnectionLabel;
		drawingState.DisplayMemberLabel = DisplayMemberLabel;
		drawingState.DisplayPlateLabel = DisplayPlateLabel;
		drawingState.DrawBeamLcs = DrawBeamLcs;
		drawingState.RenderingMode = renderingMode;
		ResultsDrawingSetup setup = state.App.ResultsDrawingSetup.Clone();
		setup.ResultsType = ResultsType;
		setup.DrawReactions = DrawReactions;
		setup.DrawInternalForces = DrawInternalForces;
		setup.DrawDisplacements = DisplacementVectorSum;
		setup.DrawnLabel = DrawnLabel;
		setup.InternalForces1DComponent = InternalForces1DComponent;
		setup.DisplacementVectorSumComponent = DisplacementVectorSumComponent;
		setup.LoadCaseId = LoadCaseId;
		setup.SetupAnalysisType = new SetupAnalysisType
		{
			AnalysisType = AnalysisType,
			ModelType = ModelType
		};
		// The settings are read, changed and assigned back, which keeps the change whether
		// ConcreteDrawingSettings is a struct or a class. DistinctFaces is always sent as false.
		ConcreteDrawingSettings val = setup.ConcreteSettings;
		val.ValueType = ConcreteCheckResultType;
		val.DistinctFaces = false;
		val.CheckResultInx = CalculationType;
		setup.ConcreteSettings = val;
		store.Dispatch(new ActionSequence(DrawingSetupActions.Update(drawingState)).Append(ResultsDrawingSetupActions.Update(setup)));
	}

	private void OnStateChanged(SMemberState state)
	{
		try
		{
			if (state.Session == null)
			{
				return;
			}
			AppStateNotPersistent app = state.App;
			// Backing fields are written directly so that no setter callback dispatches back into
			// the store while it is being read.
			isBusy = app.IsCalculationRunning;
			DrawingSetup drawingSetup = app.DrawingSetup;
			ResultsDrawingSetup resultSetup = app.ResultsDrawingSetup;
			// The rendering mode is recorded only while the Design tab is selected, so it can be
			// restored later from the results tabs.
			if (state.App.SelectedViewTab == SelectedViewEnum.Design)
			{
				design_LastRenderingMode = state.App.DrawingSetup.RenderingMode;
			}
			displayConnectionLabel = drawingSetup.DisplayConnectionLabel;
			displayMemberLabel = drawingSetup.DisplayMemberLabel;
			displayPlateLabel = drawingSetup.DisplayPlateLabel;
			drawBeamLcs = drawingSetup.DrawBeamLcs;
			resultsType = resultSetup.ResultsType;
			drawReactions = resultSetup.DrawReactions;
			drawInternalForces = resultSetup.DrawInternalForces;
			displacementVectorSum = resultSetup.DrawDisplacements;
			drawnLabel = resultSetup.DrawnLabel;
			renderingMode = drawingSetup.RenderingMode;
			internalForces1DComponent = resultSetup.InternalForces1DComponent;
			displacementVectorSumComponent = resultSetup.DisplacementVectorSumComponent;
			concreteCheckResultType = resultSetup.ConcreteSettings.ValueType;
			// A non-concrete member always uses the Member check index, whatever the concrete
			// settings hold.
			calculationType = state.IsConcreteMember ? resultSetup.ConcreteSettings.CheckResultInx : CheckResultInx.Member;
			AppViewProfile = state.App.MaterialServiceProfile;
			// Only non-concrete profiles get the envelope entry with id -1 ahead of the load
			// cases; without loading the list is empty.
			ListItemData[] envelope = (AppViewProfile != MaterialType.Concrete) ? new ListItemData[1]
			{
				new ListItemData(-1, Resource.OptionEnvelope)
			} : new ListItemData[0];
			IEnumerable<ListItemData> loadCases = state.InputModel?.SubStructure?.Loading?.LoadCases.Select((IStructureLoadCase lc) => new ListItemData(lc.Id, lc.Title)) ?? Enumerable.Empty<ListItemData>();
			IEnumerable<ListItemData> items = envelope.Concat(loadCases);
			RefreshCollection(LoadCases, items.ToArray(), LoadCases, (ListItemData m) => m, null);
			loadCaseId = resultSetup.LoadCaseId;
			withProthesis = state.InputModel?.GetStructureModel() == PrideZa.Structure.StructureModelType.Cm;
			analysisType = state.App.ResultsDrawingSetup.SetupAnalysisType.AnalysisType;
			concreteAnalysisType = DetermineConcreteAnalysisType(state);
			modelType = state.InputModel.GetStructureModel();
			// An empty property name tells the bindings that every property may have changed.
			RaisePropertyChanged(string.Empty);
			RefreshProperties();
			CalculateCommand.RaiseCanExecuteChanged();
			UndoRedoCommand.RaiseCanExecuteChanged();
		}
		catch (Exception)
		{
		}
	}

	private ConcreteAnalysisType DetermineConcreteAnalysisType(SMemberState state)
	{
		// GMNA, LBA and GMNIA all map to GMNA, and every other solver type, CSFM included, maps to
		// LA.
		switch (state.App.ResultsDrawingSetup.SetupAnalysisType.AnalysisType)
		{
		default:
			return ConcreteAnalysisType.LA;
		case AnalysisModel.SolverAnalysisType.EN1993NativeGMNA:
		case AnalysisModel.SolverAnalysisType.EN1993NativeLBA:
		case AnalysisModel.SolverAnalysisType.EN1993NativeGMNIA:
			return ConcreteAnalysisType.GMNA;
		}
	}

	private AsyncActionsCreator<SMemberState> OnCalculateCheck(IRcsCalculationParameters rcsParameters)
	{
		// The LA, GMNA and GMNIA models are passed, with no LBA model. Post is taken from the
		// synchronization context current at call time, which in CheckAllCommand is before its
		// await.
		return externalCheckService.CalculateExternalCheckAsync(AnalysisType, store.GetState().Results?.FemResults?.LaModel, store.GetState().Results?.FemResults?.GmnaModel, store.GetState().Results?.FemResults?.GmniaModel, new CalculationProgress(eventAggregator, "", TaskbarItemProgressState.Indeterminate), rcsParameters, SynchronizationContext.Current.Post);
	}
}
