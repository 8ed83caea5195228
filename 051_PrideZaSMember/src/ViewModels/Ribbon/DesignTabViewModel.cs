/*
 * Drives the design ribbon tab of a member editor whose state lives in a Redux store of
 * SMemberState. Each command reads the current state, builds an action and dispatches it to the
 * store, either directly, wrapped in a navigation action, or after a dialog returns OK. The enable
 * flags are worked out on every read from the selected node and the substructure geometry. A store
 * subscription on the active section type calls WhenPropertyChanged so bound views read them
 * again. A calculation picks SLS for concrete and ULS otherwise, passes any existing FEM result
 * models to CalculateAndCheckAsync, and turns cancellation or failure into dispatched actions.
 */
using AnalysisModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Telemetry;
using SyneLin.Connections.Data;
using SyneLin.WsBase.PlugIn.Framework;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.SMemberTypes;
using PrideZa.Diagnostics;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Analysis;
using PrideZa.Structure.Results;
using PrideZa.Structure.Services;
using PrideZa.Structure.Utils;
using PrideZa.StructureStore.Actions;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace PrideZa.SMember.ViewModels.Ribbon
{
    /// <summary>
    /// Adds design-specific commands, enable flags and calculation on top of
    /// DesignAndCheckTabsViewModel. The store, checkService and dialogService used here are not
    /// declared in this class, so they come from that base.
    /// </summary>
    public class DesignTabViewModel : DesignAndCheckTabsViewModel
    {
        /// <summary>
        /// One static logger, shared by all instances and categorised by this type, records
        /// failures that the commands and getters catch.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = ApplicationLogger.ForCategory<DesignTabViewModel>();

        /// <summary>
        /// Backing field for SubStructureId; the setter dispatches a recalculation only when this
        /// value actually changes.
        /// </summary>
        private int subStructureId;
        private IEnumerable<int> subStructureIds;

        /// <summary>
        /// Kept so OnCalculate can bind its CalculationProgress to the same event aggregator.
        /// </summary>
        private readonly IEventAggregator eventAggregator;

        public DesignTabViewModel(
            IStore<SMemberState> store,
            ICalculationService calculationService,
            ICheckService checkService,
            IExternalCheckService externalCheckService,
            ITelemetryService telemetryService,
            CI.Common.Store.History.IStateHistory<SMemberState> stateHistory,
            IEventAggregator ea, IDialogService dialogService,
            PrideZa.SettingsUI.IAppSettingsEditor settingsEditor)
            : base(store, calculationService, checkService, externalCheckService, stateHistory, ea, dialogService, settingsEditor, telemetryService)
        {
            this.eventAggregator = ea;

            // These commands capture the store passed to the constructor and hand it to the Add
            // methods below.
            AddLoadCaseCommand = new DelegateCommand(() => this.AddLoadCase(store));
            AddRelativeConnectionPointCommand = new DelegateCommand(() => this.AddRelativeConnectionPoint(store));
            AddRebarCommand = new DelegateCommand(() => this.AddRebar(store));
            AddOperationCommand = new DelegateCommand(() =>
            {
                try
                {
                    SMemberState state = store.GetState();
                    // The SelectedId of the design member parameters serves as the connection
                    // point id for the operation.
                    int conPointId = state.InputModel.Geometry.DesignMemberParams.SelectedId;
                    // Reuses the operations already stored for that connection point. If
                    // DesignMemberOperations is null or has no match, a fresh object with only
                    // ConPointId set is created, so the dialog always receives a non-null
                    // operation set.
                    IDesignMemberOperations opm = state.InputModel.DesignMemberOperations?.Operations.FirstOrDefault(x => x.ConPointId == conPointId);
                    if (opm == null)
                    {
                        opm = new DesignMemberOperations();
                        opm.ConPointId = conPointId;
                    }

                    string viewModelName = nameof(AddOperationViewModel);
                    DialogParameters par = new DialogParameters();
                    par.Add(PrideZa.SMemberStore.GlobalConstants.CONNECTION_ID, conPointId);
                    par.Add(GlobalConstants.DESIGN_MEMBER_OPERATION, opm);
                    par.Add(GlobalConstants.PRECISION, state.InputModel.GeneralSettings.Precision);
                    // When dialogService is null, nothing is shown and nothing is dispatched.
                    dialogService?.ShowDialog(
                        viewModelName,
                        par,
                        (result) =>
                        {
                            // Only OK together with a ConnectionCmdData in the returned parameters
                            // changes the store; Cancel or missing data leaves the state
                            // untouched.
                            if (result.Result == ButtonResult.OK && result.Parameters.GetValue<ConnectionCmdData>(GlobalConstants.CONNECTION_CMD_DATA) is ConnectionCmdData connCmdData)
                            {
                                // opm.ConPointId equals conPointId on both branches above.
                                store.ActionDispatch(new ChangeOperationAction(opm.ConPointId, connCmdData));
                            }
                        });
                }
                catch (Exception ex)
                {
                    ideaLogger.Error(ex, "DesignTabViewModel.AddOperationCommand");
                    dialogService.ShowUnhandledExceptionMessage(ex, new InfoBarErrors());
                }
            });

            // DistinctUntilChanged compares successive projections, so views are refreshed only
            // when the active section type changes, not on every state update.
            store.DistinctUntilChanged(s => s.InputModel?.ActiveSectionType())
                .Subscribe(OnStateChanged);
        }

        public ICommand AddLoadCaseCommand { get; }
        
        public ICommand AddRelativeConnectionPointCommand { get; }

        public ICommand AddRebarCommand { get; }

        public ICommand AddOperationCommand { get; }

        public int SubStructureId
        {
            get
            {
                return this.subStructureId;
            }

            set
            {
                // SetProperty runs the callback only when the new id differs from the stored one.
                // Setting 3 twice therefore triggers one recalculation.
                bool update = this.SetProperty(ref this.subStructureId, value, () => 
                {
                    // By the time the callback runs, the field already holds the new id, which is
                    // sent along with the inherited check service.
                    store.ActionDispatch(new UpdateSubstructureIdAndCalculateAction(this.subStructureId, this.checkService));
                }, nameof(this.SubStructureId));
            }
        }
        
        public IEnumerable<int> SubStructureIds
        {
            get
            {
                return this.subStructureIds;
            }

            set
            {
                // Unlike SubStructureId, a change here only raises the notification and dispatches
                // nothing.
                var update = this.SetProperty(ref subStructureIds, value, nameof(this.SubStructureIds));
            }
        }

        public override bool ExistsInternalForces
        {
            get
            {
                // Read live from the store on each access, so it reflects whether ULS internal
                // forces exist right now.
                return this.store.GetState().ExistsInternalForces(SolverAnalysisType.ULS);
            }
        }

        public bool AnalyzedMemberEnabled
        {
            get
            {
                try
                {
                    SMemberState state = this.store.GetState();
                    var selected = state.GetSelectedNode();
                    // True only when the selected node is a design member that also appears,
                    // matched by GetId, among the substructure geometry's DesignMembers. Any other
                    // selection, a missing substructure or an exception yields false.
                    if (selected is IDesignMemberInSubStructure selectedDesignMember)
                    {
                        var input = state.InputModel;
                        var substrG = input.GetSubStructureFromInput()?.GetSubStructureGeometry();
                        return substrG?.DesignMembers.FirstOrDefault(item => item.GetId() == selectedDesignMember.GetId()) != null;
                    }
                }
                catch (Exception ex)
                {
                    ideaLogger.Error(ex, "DesignTabViewModel.AnalyzedMemberEnabled");
                }

                return false;
            }

            // The value is computed on read, so assigning it throws.
            set => throw new NotSupportedException(nameof(this.AnalyzedMemberEnabled));
        }

        public bool RebarEnabled
        {
            get
            {
                try
                {
                    SMemberState state = this.store.GetState();
                    var selected = state.GetSelectedNode();
                    if (selected is IDesignMemberInSubStructure selectedDesignMember)
                    {
                        IDesignMemberInSubStructure designMember2 = state.InputModel.GetSubStructureFromInput()?.GetSubStructureGeometry()?.DesignMembers.FirstOrDefault(item => item.GetId() == selectedDesignMember.GetId());
                        // In Structure mode the selected member must also be present in the
                        // substructure geometry; in SMember mode any selected design member is
                        // enough. Other model types give false.
                        return (this.GetStructureType() == StructureModelType.Structure && designMember2 != null) || this.GetStructureType() == StructureModelType.SMember;
                    }
                }
                catch (Exception ex)
                {
                    ideaLogger.Error(ex, "DesignTabViewModel.RebarEnabled");
                }

                return false;
            }

            set => throw new NotSupportedException(nameof(this.RebarEnabled));
        }

        /// <summary>
        /// Returns the selected node if it is a design member. Otherwise it returns the only design
        /// member when the substructure has exactly one (one member is returned, two give null).
        /// Any exception, including one raised while reading the geometry before the selection is
        /// checked, is logged and yields null.
        /// </summary>
        private static IDesignMemberInSubStructure GetDesignMemberInSubStructure(SMemberState state)
        {
            try
            {
                var subsG = state.InputModel.GetSubStructureFromInput().GetSubStructureGeometry();
                if (state.GetSelectedNode() is IDesignMemberInSubStructure d)
                {
                    return d;
                }
                else if (subsG.DesignMembers.Count() == 1)
                {
                    return subsG.DesignMembers.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                ideaLogger.Error(ex, "GetDesignMemberInSubStructure");
            }

            return null;
        }

        protected override async Task OnCalculate(IStore<SMemberState> store, ICalculationService calculationService, ICheckService checkService, ITelemetryService telemetryService)
        {
            // The progress object is also passed below as the cancellation token. Its state is
            // indeterminate because no percentage is reported.
            CalculationProgress calcProgress = new CalculationProgress(this.eventAggregator, "", System.Windows.Shell.TaskbarItemProgressState.Indeterminate);
            try
            {
                // Concrete members are calculated for SLS; every other material type uses ULS.
                var analysisType = store.GetState().Disposition.MaterialType == MaterialType.Concrete ? SolverAnalysisType.SLS : SolverAnalysisType.ULS;
                ideaLogger.Info($"Run calculation: {analysisType}");
                
                // Passes the existing FEM models for each kind of combination. The
                // null-conditional chain yields null for each one when no results exist yet.
                await store.CalculateAndCheckAsync(
                    calculationService: calculationService,
                    checkService: checkService,
                    telemetryService: telemetryService,
                    analysisType:analysisType,
                    uls: store.GetState().Results?.GetFemResults()?.GetUlsModel(),
                    sls: store.GetState().Results?.GetFemResults()?.GetSlsModel(),
                    accidental: store.GetState().Results?.GetFemResults()?.GetAccidentalModel(),
                    seismic: store.GetState().Results?.GetFemResults()?.GetSeismicModel(),
                    cancellationToken: calcProgress);
                // Reached only when the calculation and check complete without throwing.
                this.OnCalculationFinished();
            }
            catch (OperationCanceledException)
            {
                // A cancelled calculation is reported as a user cancellation instead of an error
                // message.
                store.ActionDispatch(UserAction.CancelledByUser);
            }
            catch (AggregateException ae)
            {
                // If any inner exception is a cancellation, the whole failure is treated as a user
                // cancellation.
                var isCanceled = false;
                foreach (var exc in ae.InnerExceptions)
                {
                    if (exc is OperationCanceledException)
                    {
                        isCanceled = true;
                        break;
                    }
                }

                if (isCanceled)
                {
                    store.ActionDispatch(UserAction.CancelledByUser);
                }
                else
                {
                    ideaLogger.Error(ae, "CalculationFailed");
                    // Only ae.InnerException, the first inner exception, is reported as error
                    // output.
                    store.ActionDispatch(ProcessOutputAction.Create(ae.InnerException, MessageSeverity.Error, false));
                }
            }
            catch (Exception ex)
            {
                ideaLogger.Error(ex, "CalculationFailed");
                store.ActionDispatch(ProcessOutputAction.Create(ex, MessageSeverity.Error, false));
            }
            finally
            {
                // Runs on success, cancellation and failure alike, so the progress indicator is
                // always released.
                if (calcProgress != null)
                {
                    calcProgress.Dispose();
                }
            }
        }

        /// <summary>
        /// Overrides the base with no work, so nothing further runs after a successful calculation.
        /// </summary>
        protected override void OnCalculationFinished()
        {
        }

        internal void AddLoadCase(IStore<SMemberState> store)
        {
            try
            {
                var state = store.GetState();

                var action = new AddLoadCaseAction(state.InputModel.GetSubStructureFromInput().GetDesignMemberInSubStructureInfo(), state.InputModel.GetTemplateDictionary());
                // The trigger becomes true once a load model with the new action's id appears in
                // Loads.Models, which tells the navigation when the added load case exists in
                // state.
                store.ActionDispatch(new NavigateToSolutionAction(action, new NavigationTrigger<SMemberState>(s => s.Loads.Models.Any(m => m.Id == action.CreateLoadAction.LoadModel.Id))));
            }
            catch (Exception ex)
            {
                ideaLogger.Error(ex, "AddLoadCase");
                this.dialogService.ShowUnhandledExceptionMessage(ex, new InfoBarErrors());
            }
        }

        internal void AddRelativeConnectionPoint(IStore<SMemberState> store)
        {
            try
            {
                var state = store.GetState();

                var subStructureGeometry = state.InputModel.GetSubStructureFromInput().GetSubStructureGeometry();
                var designMemberInSubStructure = GetDesignMemberInSubStructure(state);
                // Thrown into the catch below, so the user sees this text through the
                // unhandled-exception dialog.
                if (designMemberInSubStructure == null)
                {
                    throw new Exception("Cannot create new connection point. No member selected. Select the member in Geometry.");
                }

                var inputModel = state.InputModel;
                // The new point is placed at relative position 0.5 on the referenced member
                // instead of the default position.
                var p = new CreateConnectionPointParameters
                {
                    UseDefaultPosition = false,
                    RelativePosition = 0.5,
                    Reference = designMemberInSubStructure.GetId(),
                    SubstructureGeometry = subStructureGeometry,
                    Project = inputModel,
                };

                var action = new AddConnectionPointAction(p, state.InputModel.GetTemplateDictionary());
                // Navigation waits until a connection point with the action's ConnectionPointId
                // appears in Geometry.ConnectionPoints.
                store.ActionDispatch(new NavigateToSolutionAction(action, new NavigationTrigger<SMemberState>(s => s.Geometry.ConnectionPoints.Any(cp => cp.Id == action.ConnectionPointId))));
            }
            catch (Exception ex)
            {
                ideaLogger.Error(ex, "AddRelativeConnectionPoint");
                this.dialogService.ShowUnhandledExceptionMessage(ex, new InfoBarErrors());
            }
        }
        
        internal void AddRebar(IStore<SMemberState> store)
        {
            try
            {
                // This can be null when no single member can be determined; it is passed on to
                // RebarEditorDialog as it is.
                IDesignMemberInSubStructure subGeometry = GetDesignMemberInSubStructure(store.GetState());
                RebarEditorDialog(store, subGeometry);
            }
            catch (Exception ex)
            {
                ideaLogger.Error(ex, "AddRebar");
                this.dialogService.ShowUnhandledExceptionMessage(ex, new InfoBarErrors());
            }
        }
        
        private void OnStateChanged(SMemberState state)
        {
            // Raises change notifications so bound views read the computed enable flags again.
            this.WhenPropertyChanged();
        }
    }
}
