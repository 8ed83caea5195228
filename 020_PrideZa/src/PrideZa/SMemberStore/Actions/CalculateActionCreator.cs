/*
 * Runs one structural calculation through the store: CalculateAsync marks the app busy, fills
 * CalculationParameters from the current state and the passed analysis models, validates them,
 * runs the solver and then dispatches either a non-conformity or the results. On success,
 * GetResults turns the raw FEM results into a results action that depends on the analysis type,
 * mostly by asking the check service to evaluate them. GetConnectionDrawingSetup and
 * GetResultsDrawingSetup derive display settings from the setups held in state. On failure,
 * GetResultNotCorrect, helped by IsRsc, picks the non-conformity to report. Each action sequence
 * after the first one ends by clearing the busy flag.
 */
namespace PrideZa.SMemberStore.Actions
{
    using global::App.Actions;
    using CI.Common.CheckMember;
    using CI.Common.Store.Actions;
    using CI.ProjectData;
    using GALVENO.Services.NonConformity;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using global::AnalysisModel;
    using Diagnostics;
    using global::SyneLin.Common;
    using global::SyneLin.Connections.Structure;
    using Redux;
    using SMemberStore.Services;
    using SMemberStore.States;
    using Structure;
    using Structure.Presentation;
    using Structure.Results;
    using Structure.Services;
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;

    /// <summary>
    /// Implements actions related to calculation
    /// </summary>
    public static class CalculateActionCreator
    {
        /// <summary>
        /// logger
        /// </summary>
        private static readonly IIdeaLogger logger = LoggerCreator.GetLogger(LogCategories.Store, LoggerCreationOptions.InitLogger);

        /// <summary>
        /// calculate asynchronously 
        /// </summary>
        public static async Task CalculateAsync(IStore<SMemberState> store, ICalculationService calculationService, ICheckService checkService, ITelemetryService telemetryService, SolverAnalysisType analysisType, IAnalysisModel analysisModel, IAnalysisModel analysisModelFrame, IAnalysisModel analysisModelFrameNLA, IAnalysisModel analysisModelImported, ICalculationProgress progress)
        {
            // Logs the analysis type on entry, before anything is dispatched.
            logger.LogTrace(nameof(CalculateActionCreator) + "." + nameof(CalculateAsync) + "(analysisType: " + analysisType.ToString() + ")");
            // Every exit path below dispatches SetBusyStateAction(false); a new early return
            // must do the same or the calculating flag stays set.
            // The calculating flag of the other version is the app state's busy flag here (SetBusyStateAction).
            store.Dispatch(new ActionSequence(new SetBusyStateAction(true)).Then(new CalculateAsyncAction()));

            // The state is read once, after the busy dispatch, and this one snapshot is used for
            // the rest of the method, even after both awaits. Changes made to the store while the
            // calculation runs are not picked up here.
            SMemberState state = store.State;

            // call progress initialization
            if (progress != null)
                progress.Report(0d, string.Empty);

            // The same parameter object goes to ValidateAsync, to the solver call and, on failure,
            // to GetResultNotCorrect, which reads its AnalysisType and Model.
            CalculationParameters parameters = new CalculationParameters();
            parameters.AnalysisModel = analysisModel;
            parameters.AnalysisModelFrame = analysisModelFrame;
            parameters.AnalysisModelFrameNLA = analysisModelFrameNLA;
            parameters.AnalysisModelImported = analysisModelImported;
            parameters.AnalysisType = analysisType;
            parameters.FatigueLoads = state.InputModel.FatigueLoads;
            parameters.Model = state.GeneratedModel;
            // Taken as the code settings of the other version: the calculation settings that the built calculation reads.
            parameters.CalculationSettings = state.InputModel.CalculationSettings;
            // This is an explicit cast, so a null progress passes through as null. A non-null
            // progress that does not implement IWsCallback throws InvalidCastException here,
            // before validation starts.
            parameters.Progress = (IWsCallback)progress;
            parameters.AppSettings = state.Settings.AppSettings;

            logger.LogTrace(nameof(CalculateActionCreator) + "." + nameof(CalculateAsync) + "(" + nameof(parameters) + ")");
            // A non-null result means validation found issues. A null result lets the calculation
            // go ahead.
            INonConformityIssues nonConformityIssues = await calculationService.ValidateAsync(parameters);
            if (nonConformityIssues != null)
            {
                // Validation issues are reported and the busy flag is cleared in one sequence, and
                // the solver is never called.
                store.Dispatch(new ActionSequence(new AddNonConformityAction(nonConformityIssues.NonConformity)).Then(new SetBusyStateAction(false)));
                return;
            }
            logger.LogTrace($"{nameof(CalculateActionCreator)}.{nameof(CalculateAsync)} (analysisType: {analysisType} Calculation finished");

            // Calculation

            // start time measurement
            Stopwatch sw = new Stopwatch();

            // Any exception thrown by the solver call is not caught here, so
            // SetBusyStateAction(false) is not dispatched on that path.
            FemResults femResult = null;

            // The stopwatch times only the solver call, not validation. The elapsed time is logged
            // on both the success and the failure branch.
            sw.Start();
            femResult = await calculationService.CalculateAsync(parameters);
            sw.Stop();

            // A missing solver status counts as failure, the same as a status whose Result is
            // false.
            if (femResult.SolverStatus == null || !femResult.SolverStatus.Result)
            {
                logger.LogDebug(nameof(CalculateActionCreator) + "." + nameof(CalculateAsync) + " Calculation finished with error in {0}", sw.Elapsed);

                // A fatal-error calculation event is sent with the country code and name of the
                // input model before the non-conformity is dispatched.
                telemetryService.TelemetryReporter.SendCalculationEvent(new CalculationTelemetryEvent(state.InputModel.CountryCode, state.InputModel.Name), GALVENO.ServiceTypes.CalculationControl.CalculationStatus.FatalError);
                // GetResultNotCorrect chooses which non-conformity is shown, based on the analysis
                // type, the model and the solver status.
                GALVENO.Services.NonConformity.INonConformityIssue nonConformityIssue = CalculateActionCreator.GetResultNotCorrect(parameters, femResult);
                store.Dispatch(new ActionSequence(new AddNonConformityAction(nonConformityIssue)).Then(new SetBusyStateAction(false)));

                return;
            }
            else
            {
                logger.LogDebug(nameof(CalculateActionCreator) + "." + nameof(CalculateAsync) + " Calculation finished with success in {0}", sw.Elapsed);
            }

            // refresh results
            ResultsAction resultsAction = CalculateActionCreator.GetResults(checkService, state.GeneratedModel, analysisType, femResult, state.InputModel.StructuralModel.LoadingFactory, state.Settings.AppSettings);

            // Both drawing setups start from the non-persistent app state and are dispatched
            // below, together with the results.
            DrawingSetup drawingSetup = CalculateActionCreator.GetConnectionDrawingSetup(state.AppStateNotPersistent.DrawingSetup, analysisType);
            ResultsDrawingSetup resultsDrawingSetup = CalculateActionCreator.GetResultsDrawingSetup(analysisType, state.InputModel.ModelBuildingType, state.AppStateNotPersistent.ResultsDrawingSetup);

            // A single sequence stores the raw FEM results first, then the evaluated results, then
            // the two drawing setups, and clears the busy flag last.
            SetFemResultsAction femResultsAction = new SetFemResultsAction();
            femResultsAction.Result = femResult;
            store.Dispatch(new ActionSequence(femResultsAction).Then(resultsAction).Then(new SetDrawingSetupAction(drawingSetup)).Then(new SetResultsDrawingSetupAction(resultsDrawingSetup)).Then(new SetBusyStateAction(false)));
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins. For the two NLA frame types, a
        /// model that IsRsc rejects gives DefaultNonConformity before the solver status is looked
        /// at at all. After that come the listed error codes, then the missing-status case. Any
        /// other failure falls through to FailCalculationNonConformity.
        /// </summary>
        private static GALVENO.Services.NonConformity.INonConformityIssue GetResultNotCorrect(CalculationParameters calculationParameters, FemResults femResults)
        {
            if (calculationParameters.AnalysisType == SolverAnalysisType.CsFrameNla || calculationParameters.AnalysisType == SolverAnalysisType.CsFrameGmniaNla)
            {
                if (!IsRsc(calculationParameters.Model))
                {
                    return new DefaultNonConformity();
                }
            }

            if (femResults.SolverStatus != null)
            {
                // Only these three solver error codes pass the solver's own output text on to the
                // user, through DescribedNonConformity.
                if (femResults.SolverStatus.ErrorCode == 110 || femResults.SolverStatus.ErrorCode == 102 || femResults.SolverStatus.ErrorCode == 13501)
                {
                    return new DescribedNonConformity(femResults.SolverStatus.Output);
                }
            }

            if (femResults.SolverStatus == null)
            {
                return new SucccessCalculationNonConformity();
            }

            return new FailCalculationNonConformity();
        }

        /// <summary>
        /// Check if the rsc file is suitable for frame nla analysis
        /// </summary>
        /// <param name="projectData">project data</param>
        /// <returns><see cref="bool"/></returns>
        private static bool IsRsc(object projectData)
        {
            // The result starts as true and is only ever set to false, so a steel model with no
            // members in its substructure passes.
            var result = true;
            // Any model that is not an ISteelStructureModel is rejected outright.
            if (projectData is ISteelStructureModel steelModel)
            {

                // The other version's representing member is the design member in the substructure here; its cross-section is its members'.
                foreach (var member in steelModel.Geometry.MembersInSubstructure)
                {
                    // Only design members of type Member are checked. Members of other connected
                    // types are skipped. The loop does not stop at the first rejection.
                    if (member.DesignMember.Type == ConnectedMemberType.Member)
                    {
                        if (member.DesignMember != null)
                        {
                            // A Member-type design member whose members have no cross-section
                            // makes the model unsuitable.
                            if (member.DesignMember.DesignMember.Members.GetCrossSection() == null)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            result = false;

                        }
                    }
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Get the Drawing Settings for the connection drawing presentation
        /// </summary>
        private static DrawingSetup GetConnectionDrawingSetup(DrawingSetup setup, SolverAnalysisType analysisType)
        {
            // The changes are made on the copy returned by GetShallowCopy, and CalculateAsync
            // dispatches that copy through SetDrawingSetupAction.
            DrawingSetup newSetup = setup.GetShallowCopy();
            // Only the four frame analysis types keep their current rendering mode. For example,
            // LBA or MNA switches the connection view to Flat, while FrameLBA leaves it unchanged.
            if (analysisType != SolverAnalysisType.FrameMNA && analysisType != SolverAnalysisType.CsFrameNla && analysisType != SolverAnalysisType.FrameLBA && analysisType != SolverAnalysisType.CsFrameGmniaNla)
            {
                newSetup.RenderingMode = RenderingMode.Flat;
            }

            return newSetup;
        }

        /// <summary>
        /// Get drawing settings for results drawing presentation
        /// </summary>
        /// <param name="analysisType"><see cref="SolverAnalysisType"/></param>
        /// <param name="analysisMergedModel"><see cref="StructureModelType"/></param>
        /// <param name="setup"><see cref="ResultsDrawingSetup"/></param>
        /// <returns><see cref="ResultsDrawingSetup"/></returns>
        private static ResultsDrawingSetup GetResultsDrawingSetup(SolverAnalysisType analysisType, Structure.StructureModelType analysisMergedModel, ResultsDrawingSetup setup)
        {
            // The copy gets an analysis setup built from the solver type and the model building
            // type, so the results view knows which analysis and model it shows.
            var res = setup.GetShallowCopy();
            SetupAnalysisType setupAnalysisType = new SetupAnalysisType();
            setupAnalysisType.SetSolverAnalysisType(analysisType);
            setupAnalysisType.SetRequiredModel(analysisMergedModel);

            res.AnalysisType = setupAnalysisType;

            switch (analysisType)
            {
                case SolverAnalysisType.FrameMNA:
                    // Each analysis type opens its results on its own result type. Types that are
                    // not listed here, such as MNA or GMNIA, fall to the default and show Strain.
                    res.ResultsType = ResultsType.NormalForce;
                    break;
                case SolverAnalysisType.LBA:
                    res.ResultsType = ResultsType.SafetyFactor;
                    break;
                case SolverAnalysisType.FrameLBA:
                    res.ResultsType = ResultsType.BucklingShape;
                    // The concrete settings are read into a local, changed and assigned back, so
                    // the change reaches res whether ConcreteDrawingSettings is a value type or a
                    // reference type.
                    ConcreteDrawingSettings strainSettings = res.ConcreteDrawingSettings;
                    strainSettings.ConcreteCheckResultType = ConcretePresentationValueType.CompressiveStrain;
                    res.ConcreteDrawingSettings = strainSettings;
                    break;
                case SolverAnalysisType.CsFrameNla:
                case SolverAnalysisType.CsFrameGmniaNla:
                    res.ResultsType = ResultsType.PresentationValue;
                    // Both NLA frame types show concrete compressive stress at the concrete
                    // results level, presented as a presentation value.
                    ConcreteDrawingSettings concreteSettings = res.ConcreteDrawingSettings;
                    concreteSettings.ConcreteCheckResultType = ConcretePresentationValueType.CompressiveStress;
                    concreteSettings.ResultsLevel = ResultsLevel.Concrete;
                    res.ConcreteDrawingSettings = concreteSettings;
                    break;
                default:
                    res.ResultsType = ResultsType.Strain;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Creates an action that sets results to model.
        /// </summary>
        /// <param name="checkService"><see cref="ICheckService"/></param><param name="projectData">project data</param><param name="analysisType"><see cref="SolverAnalysisType"/></param>
        /// <param name="femResults"><see cref="FemResults"/></param><param name="loadingParameters"><see cref="ILoadingItemFactory"/></param><param name="appSettings"><see cref="IAppSettings"/></param>
        /// <returns>The action.</returns>
        private static ResultsAction GetResults(ICheckService checkService, object projectData, SolverAnalysisType analysisType, FemResults femResults, ILoadingItemFactory loadingParameters, IAppSettings appSettings)
        {
            // Each supported analysis type maps to its own results action. MNA, LBA, FrameLBA,
            // GMNIA and the two NLA frame types are evaluated by the check service, while FrameMNA
            // stores the raw results data directly.
            logger.LogTrace(LogMessage.ActionGetResults);
            switch (analysisType)
            {
                case SolverAnalysisType.MNA:
                    SetMnaResultsAction results = new SetMnaResultsAction();
                    results.Results = (checkService.EvaluateMna(projectData, femResults));
                    return results;
                case SolverAnalysisType.LBA:
                // Both LBA types share one action, which also carries the loading factory taken
                // from the structural model.
                case SolverAnalysisType.FrameLBA:
                    StabilityAnalysisResults stabilityAnalysisResults = checkService.EvaluateLba(projectData, femResults);
                    SetLbaResultsAction lbaResults = new SetLbaResultsAction();
                    lbaResults.Results = stabilityAnalysisResults;
                    lbaResults.LoadingFactory = loadingParameters;
                    return lbaResults;
                case SolverAnalysisType.GMNIA:
                    SetGmniaResultsAction gmniaResults = new SetGmniaResultsAction();
                    gmniaResults.Results = (checkService.EvaluateGmnia(projectData, femResults));
                    return gmniaResults;
                case SolverAnalysisType.FrameMNA:
                    SetFrameLinResultsAction frameLin = new SetFrameLinResultsAction();
                    // FrameMNA does not call the check service, and the solver's results data is
                    // passed on as it is.
                    frameLin.FrameAnalysisResult = (femResults.ResultsData);
                    return frameLin;
                case SolverAnalysisType.CsFrameNla:
                    SetFrameNlaResultsAction frameNla = new SetFrameNlaResultsAction();
                    // The two NLA frame types also pass the app settings to their evaluation.
                    frameNla.Results = checkService.EvaluateFrameNla(projectData, femResults, appSettings);
                    return frameNla;
                case SolverAnalysisType.CsFrameGmniaNla:
                    SetFrameGmniaResultsAction frameGmnia = new SetFrameGmniaResultsAction();
                    frameGmnia.Results = checkService.EvaluateFrameGmnia(projectData, femResults, appSettings);
                    return frameGmnia;
                default:
                    // Any other analysis type throws here. CalculateAsync calls this method after
                    // a successful solve, so the exception leaves that call before the results
                    // sequence, including its busy-flag reset, is dispatched.
                    throw new NotSupportedException($"{nameof(analysisType)} {analysisType} is not implemented");
            }
        }
    }
}
