/*
 * This view model drives a ribbon tab that picks how analysis and concrete check results are drawn
 * and that starts calculations. Data flows both ways through the store. The constructor's
 * subscription copies the results drawing setup from state into backing fields without notifying,
 * then raises every property at once. Property setters go the other way: they clone the current
 * results drawing setup, overwrite it with the view model's values and dispatch it. The commands
 * open the calculation settings and unsupported-analysis dialogs, run the concrete calculator,
 * refresh member results and pick the concrete value type.
 */
using CI.Common.Store.History;
using GALVENO.Services.CheckResults;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Services.Concrete.Results;
using SyneLin.Common;
using SyneLin.WsLibCssService;
using PrideZa.SettingsUI;
using PrideZa.SMember.Services;
using PrideZa.SMember.ViewModels.Structure;
using PrideZa.SMemberStore.Actions.SMember;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;

namespace PrideZa.SMember.ViewModels.Ribbon
{
	public class CheckTabViewModel : DesignAndCheckTabsViewModel
	{
		#region FIELDS

		/// <summary>
		/// These backing fields mirror the store's results drawing setup; OnStateChanged writes
		/// them directly, so it triggers no setter and no new dispatch.
		/// </summary>
		private bool analysisModelDeformed;
		private double deformationScale;
		private bool drawMesh;
		private bool existsConcreteNLAResults;
		private bool existsConcreteLBAResults;
		private bool concreteNLAOrGMNIAResultsEnabled;
		private ResultsLevel resultsLevel;

		private readonly IEventAggregator eventAggregator;

		#endregion FIELDS

		#region CTOR

		public CheckTabViewModel(
			IStore<SMemberState> store,
			ICalculationService calculationService,
			ICheckService checkService,
			ITelemetryService telemetryService,
			IExternalCheckService externalCheckService,
			IUnitsProvider units,
			IDialogService dialogService,
			IStateHistory<SMemberState> stateHistory,
			IEventAggregator ea,
			IAppSettingsEditor settingsEditor) : base(store, calculationService, checkService, externalCheckService, stateHistory, ea, dialogService, settingsEditor, telemetryService)
		{
			// The anonymous type is compared by value across its five members, so OnStateChanged
			// runs only when one of them is no longer equal to its previous value.
			store.DistinctUntilChanged(s => new
				{
					s.Results,
					s.AppState.ResultsDrawingSetup,
					s.AppState.IsSomethingComputed,
					LoadCases = s.InputModel?.GetSubStructure()?.Loading?.LoadCases,
					s.AppState.ToolbarOptions
				})
				.Subscribe(this.OnStateChanged);

			// Executing this command does nothing; only its CanExecute matters, and it is
			// re-evaluated whenever IsBusy changes.
			this.CanAnalysisType = new DelegateCommand<AnalysisModel.SolverAnalysisType?>((AnalysisModel.SolverAnalysisType? _) => { }, CanCalculate).
				ObservesProperty<bool>(() => this.IsBusy);

			// The dialog edits a view model built from the current calculation settings; the store
			// and project are changed only when the user confirms with OK.
			this.CalculationSettingsCommand = new DelegateCommand(() =>
			{
				var state = this.store.GetState();
				var csVM = new CalculationSettingsViewModel(state.InputModel.CalculationSettings, units, ea);
				IDialogParameters parameters = new DialogParameters();
				parameters.Add("payload", csVM);
				this.dialogService.ShowDialog(nameof(CalculationSettingsDialog), parameters, r =>
				{
					if (r.Result == ButtonResult.OK)
					{
						var cs = csVM.GetSource();
						this.store.Dispatch(new SetCalculationSettingsAction(cs));
						// The structure comes from the state captured when the command started,
						// before the dialog opened.
						ProjectService.SetSettings(cs, state.Project.Structure);
					}
				});
			});


			this.CalculateConcreteCommand = new DelegateCommand(() =>
			{
				// Only these four concrete analysis types can be calculated here; any other
				// setting shows the unsupported-analysis dialog instead.
				if (this.ConcreteSetting is ConcreteAnalysisType.MNA || this.ConcreteSetting is ConcreteAnalysisType.GMNA || this.ConcreteSetting is ConcreteAnalysisType.LBA || this.ConcreteSetting is ConcreteAnalysisType.GMNIA)
				{
					this.ConcreteCalculator.Calculate();
				}
				else
				{
					var header = string.Empty;
					var message = CalculationSettingsViewModel.ConcreteCalculationsTooltip;
					var unsupportedLink = string.Empty;
					// For CSFM2D and CSFM3D the header, extra text and manual link are filled in;
					// any other value keeps an empty header and link and only the base tooltip
					// message.
					switch (this.ConcreteSetting)
					{
						case ConcreteAnalysisType.CSFM2D:
							header = CalculationSettingsViewModel.CSFM2DTitle;
							message += CalculationSettingsViewModel.csfm2DInfo;
							unsupportedLink = CalculationSettingsViewModel.UnsupportedLinkManual2D;
							break;
						case ConcreteAnalysisType.CSFM3D:
							header = CalculationSettingsViewModel.CSFM3DTitle;
							message += CalculationSettingsViewModel.csfm3DInfo;
							unsupportedLink = CalculationSettingsViewModel.UnsupportedLinkManual3D;
							break;
					}
					var parameters = new DialogParameters();
					parameters.Add(UnsupportedConcreteAnalysisDialog.HeaderArg, header);
					parameters.Add(UnsupportedConcreteAnalysisDialog.MessageArg, message);
					parameters.Add(UnsupportedConcreteAnalysisDialog.LinkArg, unsupportedLink);
					this.dialogService.ShowDialog(nameof(UnsupportedConcreteAnalysisDialog), parameters, _ => { });
				}
			});

			this.RaiseRcsCommand = new DelegateCommand(() =>
			{
				var state = this.store.GetState();
				// If InputModel is null, no members are raised, but the flags and result selection
				// below are still updated.
				var lMems = state.InputModel?.GetSubStructure().Structure.Members.OfType<IDesignMemberInSubStructure>().ToList();
				if (lMems != null)
					this.RaiseMembers(this.store, lMems);
				this.CanShowResults = this.IsCalculated && state.HasCheckResults;
				// With RCS results the view shows CSFM laws indexed by load case; without them
				// both are reset to None and NotSet.
				this.ResultsType = this.HasRcsResults ? ResultsType.CSFMLaws : ResultsType.None;
				this.ResultIndex = this.HasRcsResults ? CheckResultInx.LoadCases : CheckResultInx.NotSet;
			});

			this.ResultsTypeCommand = new DelegateCommand<string>(param =>
			{
				// The parameter must name a ConcretePresentationValueType member; a string that
				// does not parse leaves the current value type unchanged.
				if (Enum.TryParse(param, out ConcretePresentationValueType resultsType))
					this.ConcreteValueType = resultsType;
			});

			this.eventAggregator = ea;
		}

		public System.Windows.Input.ICommand CalculateConcreteCommand { get; }

		public System.Windows.Input.ICommand RaiseRcsCommand { get; }

		#endregion CTOR

		#region PROPERTIES

		/// <summary>
		/// SetProperty calls OnChangedResultsDrawingSetup only when the value actually changes, so
		/// binding the same value back does not dispatch.
		/// </summary>
		public bool AnalysisModelDeformed
		{
			get => this.analysisModelDeformed;
			set => this.SetProperty(ref this.analysisModelDeformed, value, OnChangedResultsDrawingSetup);
		}

		public ICommand CalculationSettingsCommand { get; }

		public ICommand CanAnalysisType { get; }

		public ICommand ResultsTypeCommand { get; }

		public double DeformationScale
		{
			get => this.deformationScale;
			set => this.SetProperty(ref this.deformationScale, value, OnChangedResultsDrawingSetup);
		}

		public bool DrawMesh
		{
			get => this.drawMesh;
			set => this.SetProperty(ref this.drawMesh, value, OnChangedResultsDrawingSetup);
		}

		/// <summary>
		/// Unlike the other drawing properties, a change here goes through OnChangedResultsLevel,
		/// which can also switch the results type.
		/// </summary>
		public ResultsLevel ResultsLevel
		{
			get => this.resultsLevel;
			set => this.SetProperty(ref this.resultsLevel, value, OnChangedResultsLevel);
		}

		/// <summary>
		/// Filled from state in OnStateChanged; the public setter notifies but does not dispatch.
		/// </summary>
		public bool ExistsConcreteNLAResults
		{
			get => this.existsConcreteNLAResults;
			set => this.SetProperty(ref this.existsConcreteNLAResults, value);
		}

		public bool ExistsConcreteLBAResults
		{
			get => this.existsConcreteLBAResults;
			set => this.SetProperty(ref this.existsConcreteLBAResults, value);
		}

		public bool ConcreteNLAOrGMNIAResultsEnabled
		{
			get => this.concreteNLAOrGMNIAResultsEnabled;
			set => this.SetProperty(ref this.concreteNLAOrGMNIAResultsEnabled, value);
		}

		/// <summary>
		/// Returns null when there are no RCS results. Otherwise it pairs the project's country
		/// code (or the enum default if Settings or Code is missing) with the current results keyed
		/// by integer.
		/// </summary>
		public Tuple<GALVENO.CountryCode, Dictionary<int, ICheckResult1DKey>> RcsResults
		{
			get
			{
				if (!this.HasRcsResults)
				{
					return null;
				}

				var state = this.store.GetState();

				var lExtremeValues = state.CurrentResults;
				var lCountryCode = default(GALVENO.CountryCode);
				if (state.Project?.Settings?.Code != null)
					lCountryCode = state.Project.Settings.Code.CountryCode;

				return Tuple.Create(lCountryCode, lExtremeValues);
			}
		}
		#endregion PROPERTIES

		#region METHODS

		/// <summary>
		/// A buckling-based analysis is enabled only once its prerequisite results exist. For
		/// example, GeometricallyNonLinearWithBuckling needs GeometricallyNonLinear results, and
		/// GMNA_WB in turn needs GeometricallyNonLinearWithBuckling results. A null or any other
		/// type is allowed whenever the view model is not busy.
		/// </summary>
		private bool CanCalculate(AnalysisModel.SolverAnalysisType? analysisType)
		{
			if (this.IsBusy)
				return false;

			if (analysisType != null)
			{
				switch ((AnalysisModel.SolverAnalysisType)analysisType)
				{
					case AnalysisModel.SolverAnalysisType.GeometricallyNonLinearWithBuckling:
						return ExistsResults(AnalysisModel.SolverAnalysisType.GeometricallyNonLinear, this.store.GetState());
					case AnalysisModel.SolverAnalysisType.GMNA_WB:
						return ExistsResults(AnalysisModel.SolverAnalysisType.GeometricallyNonLinearWithBuckling, this.store.GetState());
					default:
						break;
				}
			}

			return true;
		}

		/// <summary>
		/// This builds the same drawing setup as OnChangedResultsDrawingSetup, with one extra rule
		/// for total results on one-dimensional CSFM result types.
		/// </summary>
		private void OnChangedResultsLevel()
		{
			// The setup is cloned so the state's own instance is not changed in place, and the
			// dispatched action carries a new object.
			var resultsDrawingSetup = this.store.GetState().AppState.ResultsDrawingSetup.Clone();

			resultsDrawingSetup.AnalysisType = new SetupAnalysisType { SolverType = this.AnalysisType, BucklingMode = this.BucklingMode };
			resultsDrawingSetup.AnalysisModelDeformed = this.AnalysisModelDeformed;
			resultsDrawingSetup.DeformationScale = this.DeformationScale;
			resultsDrawingSetup.DrawMesh = this.DrawMesh;
			resultsDrawingSetup.SelectedLoadCase = this.SelectedLoadCase;
			resultsDrawingSetup.SelectedCombination = this.SelectedCombination;
			resultsDrawingSetup.ShowValues = this.ShowValues;
			resultsDrawingSetup.ShowExtremes = this.ShowExtremes;
			resultsDrawingSetup.ShowLegend = this.ShowLegend;
			resultsDrawingSetup.ShowLabels = this.ShowLabels;
			resultsDrawingSetup.ColorScale = this.ColorScale;

			var crs = resultsDrawingSetup.ConcreteDrawingSettings;
			crs.ResultsLevel = this.ResultsLevel;
			crs.NotValidConcrete = false;
			crs.ConcreteCheckType = this.ConcreteCheckType;

			var condition = resultsDrawingSetup.ResultsType == ResultsType.CSFMQuad1d ||
							resultsDrawingSetup.ResultsType == ResultsType.CSFMRectangle1d ||
							resultsDrawingSetup.ResultsType == ResultsType.CSFMCircle1d ||
							resultsDrawingSetup.ResultsType == ResultsType.CSFMUdl1d;

			// For example, switching to TotalResults while CSFMRectangle1d is shown changes the
			// view to CSFMLaws with CapacityRatio values. For any other combination, the user's
			// ConcreteValueType is kept.
			if (crs.ResultsLevel == ResultsLevel.TotalResults && condition)
			{
				resultsDrawingSetup.ResultsType = ResultsType.CSFMLaws;
				crs.ValueType = ConcretePresentationValueType.CapacityRatio;
			}
			else
				crs.ValueType = this.ConcreteValueType;
			// The edited concrete settings are written back before the setup is dispatched.
			resultsDrawingSetup.SetConcreteDrawingSettings(crs);

			this.store.Dispatch(new SetResultsDrawingSetupAction(resultsDrawingSetup));
		}

		/// <summary>
		/// Every setter except ResultsLevel goes through this path. It copies all the tab's current
		/// values into a clone of the stored setup and dispatches it, without changing the results
		/// type.
		/// </summary>
		private void OnChangedResultsDrawingSetup()
		{
			var resultsDrawingSetup = this.store.GetState().AppState.ResultsDrawingSetup.Clone();

			resultsDrawingSetup.AnalysisType = new SetupAnalysisType { SolverType = this.AnalysisType, BucklingMode = this.BucklingMode };
			resultsDrawingSetup.AnalysisModelDeformed = this.AnalysisModelDeformed;
			resultsDrawingSetup.DeformationScale = this.DeformationScale;
			resultsDrawingSetup.DrawMesh = this.DrawMesh;
			resultsDrawingSetup.SelectedLoadCase = this.SelectedLoadCase;
			resultsDrawingSetup.SelectedCombination = this.SelectedCombination;
			resultsDrawingSetup.ShowValues = this.ShowValues;
			resultsDrawingSetup.ShowExtremes = this.ShowExtremes;
			resultsDrawingSetup.ShowLegend = this.ShowLegend;
			resultsDrawingSetup.ShowLabels = this.ShowLabels;
			resultsDrawingSetup.ColorScale = this.ColorScale;

			var crs = resultsDrawingSetup.ConcreteDrawingSettings;
			crs.ResultsLevel = this.ResultsLevel;
			crs.NotValidConcrete = false;
			crs.ConcreteCheckType = this.ConcreteCheckType;
			crs.ValueType = this.ConcreteValueType;
			resultsDrawingSetup.SetConcreteDrawingSettings(crs);

			_ = this.store.Dispatch(new SetResultsDrawingSetupAction(resultsDrawingSetup));
		}

		/// <summary>
		/// Fields, including the base class's renderingMode and analysisType, are assigned directly
		/// rather than through setters. Using the setters would dispatch actions from inside the
		/// state callback.
		/// </summary>
		private void OnStateChanged(SMemberState state)
		{
			var appState = state.AppState;
			var drawingSetup = appState.DrawingSetup;
			var resultsDrawingSetup = appState.ResultsDrawingSetup;

			this.analysisModelDeformed = resultsDrawingSetup.AnalysisModelDeformed;
			this.deformationScale = resultsDrawingSetup.DeformationScale;
			this.drawMesh = resultsDrawingSetup.DrawMesh;
			var rs = resultsDrawingSetup.ConcreteDrawingSettings;
			this.resultsLevel = rs.ResultsLevel;
			this.renderingMode = drawingSetup.RenderingMode;
			var solverAnalysisType = resultsDrawingSetup.AnalysisType;
			this.analysisType = solverAnalysisType.SolverType;
			this.existsConcreteNLAResults = ExistsResults(AnalysisModel.SolverAnalysisType.GeometricallyNonLinearAnalysisWithReinforcement, state);
			this.existsConcreteLBAResults = ExistsResults(AnalysisModel.SolverAnalysisType.LinearBifurcationAnalysis, state);
			// Enabled only when the selected solver type is reinforced geometrically nonlinear
			// analysis or GMNIA and results for that same type exist.
			this.concreteNLAOrGMNIAResultsEnabled = (resultsDrawingSetup.AnalysisType.SolverType == AnalysisModel.SolverAnalysisType.GeometricallyNonLinearAnalysisWithReinforcement && ExistsResults(AnalysisModel.SolverAnalysisType.GeometricallyNonLinearAnalysisWithReinforcement, state)) || (resultsDrawingSetup.AnalysisType.SolverType == AnalysisModel.SolverAnalysisType.GMNIA && ExistsResults(AnalysisModel.SolverAnalysisType.GMNIA, state));
			this.CanShowResults = this.IsCalculated && state.HasCheckResults;

			// Status messages are published only when the toolbar material in state differs from
			// the view model's ToolbarOptions.
			if (this.ToolbarOptions != appState.ToolbarOptions)
			{
				if (appState.ToolbarOptions == MaterialType.Concrete)
				{
					this.eventAggregator.GetEvent<StatusMessageEvent>().Publish(new StatusMessage(MessageHelpers.WarningMsg, StatusMessageType.Warning));
					// The explanatory dialog appears only while the user setting allows it.
					// Answering yes turns the setting off and saves it, so the dialog stops
					// appearing while the status warning is still published.
					if (Properties.Settings.Default.ShowConcreteWarning)
					{
						string message = MessageHelpers.ConcreteCheckResultutsCanNotBeComputedWarning;
						DialogParameters dialogParameters = new DialogParameters();
						dialogParameters.Add(MessageDialog.TitleArg, MessageHelpers.WarningMsg);
						dialogParameters.Add(MessageDialog.MessageArg, message);
						dialogParameters.Add(MessageDialog.ImageTypeArg, MessageBoxImage.Information);
						this.dialogService.ShowDialog(nameof(MessageDialog), dialogParameters,
							(IDialogResult ret) =>
							{
								if (ret.Parameters.GetValue<bool>(MessageDialog.IsYesArg))
								{
									Properties.Settings.Default.ShowConcreteWarning = false;
									Properties.Settings.Default.Save();
								}
							});
					}
				}
				else
				{
					// Switching to any other material clears the status bar message.
					this.eventAggregator.GetEvent<StatusMessageEvent>().Publish(new StatusMessage(string.Empty, StatusMessageType.None));
				}
			}

			// A single notification for all properties refreshes the bindings after the silent
			// field updates above.
			this.RaiseAllPropertiesChanged();
		}

		#endregion METHODS
	}
}
