/*
 * Maps each incoming action to an updated non-persistent application state for the member view,
 * and returns the passed state unchanged when no case matches. Reduce switches on the action's
 * runtime type: project creation, assignment and opening derive a material type from substructure
 * geometry, and creation, assignment and substructure changes also pick a first load case or
 * member and an analysis type. Model-changing actions adjust the rendering mode, analysis type,
 * selection and load case of the drawing setups. Setup-setting actions record differences through
 * ChangeLogger before storing the new setups. The helpers read the input model through
 * null-tolerant chains and fall back to -1 when no id is found.
 */
using AnalysisModel;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI;
using SyneLin.WsLibCssService;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using System;
using System.Linq;
// GALVENO.UI and PrideZa.SMemberStore.States both name a RenderingMode: the view state's drawing
// setup's is meant. PrideZa.SMemberStore.States and PrideZa.Structure both name a StructureModelType:
// the one the results setup's analysis is run on is meant.
using RenderingMode = PrideZa.SMemberStore.States.RenderingMode;
using StructureModelType = PrideZa.Structure.StructureModelType;

namespace App.Actions
{
    /// <summary>
    /// Holds no state of its own; every value comes in through Reduce's arguments.
    /// </summary>
    internal static class MemberStateReducer
    {
        /// <summary>
        /// Cases are tried in order, so an action matching SelectDesignItemAction is handled there
        /// even if it also implements IChangeModelAction. Actions matching no case return the
        /// passed state as it is. memberState is read only for SetCurrentSubStructureId.
        /// </summary>
        internal static AppStateNotPersistent Reduce(AppStateNotPersistent state, Redux.IAction action, ChangeLogger changeLogger, SMemberState memberState)
        {
            // This local is shared by all cases, so each case that builds an analysis type from
            // parts resets it to default first, and no value from an earlier use carries over.
            SetupAnalysisType analysisType;
            // Every case that changes state first replaces it with the result of
            // SingletonHolder563, so later setters act on that returned object rather than on the
            // one passed in.
            switch (action)
            {
                case SetBusyStateAction busyAction:
                    state = SingletonHolder563.Invoke(state);
                    StaticHolder13.Invoke(state, StaticHolder39.Invoke(busyAction));
                    break;

                case CreateProjectAction createAction:
                    state = SingletonHolder563.Invoke(state);
                    // The material type is recomputed from the new geometry, so later cases, such
                    // as the rendering mode choice for model changes, see concr or steel for this
                    // project.
                    SingletonHolder0232.Invoke(state, GetMaterialType(StaticHolder96.Invoke(SingletonHolder102.Invoke(InstanceHolder0622.Invoke(createAction)))));
                    // The selection becomes the first load case of the created model, or -1 when
                    // it has none, as traced in GetFirstLoadCaseId.
                    InstanceHolder067.Invoke(state, SingletonHolder52.Call(GetFirstLoadCaseId(InstanceHolder0622.Invoke(createAction)), SelectedItemType.LoadCase, -1));
                    SingletonHolder09.Invoke(state, SingletonHolder1152.Invoke(StaticHolder73.Invoke(state)));

                    ResultsDrawingSetup createSetup = StaticHolder73.Invoke(state);
                    analysisType = default(SetupAnalysisType);
                    // Example: a PointElement model starts with Linear analysis and any other
                    // model type with Nonlinear. The model type is then passed to
                    // SingletonHolder18, and the finished value is set on the setup read back from
                    // the state.
                    SingletonHolder033.Call(ref analysisType, SingletonHolder0332.Invoke(InstanceHolder0622.Invoke(createAction)) == StructureModelType.PointElement ? SolverAnalysisType.Linear : SolverAnalysisType.Nonlinear);
                    SingletonHolder18.Call(ref analysisType, SingletonHolder0332.Invoke(InstanceHolder0622.Invoke(createAction)));
                    SingletonHolder139.Invoke(createSetup, analysisType);
                    break;

                case AssignProjectAction assignAction:
                    state = SingletonHolder563.Invoke(state);
                    // Same steps as CreateProjectAction, fed from InstanceHolder0222's result
                    // instead of InstanceHolder0622's.
                    SingletonHolder0232.Invoke(state, GetMaterialType(StaticHolder96.Invoke(SingletonHolder102.Invoke(InstanceHolder0222.Invoke(assignAction)))));
                    InstanceHolder067.Invoke(state, SingletonHolder52.Call(GetFirstLoadCaseId(InstanceHolder0222.Invoke(assignAction)), SelectedItemType.LoadCase, -1));
                    SingletonHolder09.Invoke(state, SingletonHolder1152.Invoke(StaticHolder73.Invoke(state)));

                    ResultsDrawingSetup assignSetup = StaticHolder73.Invoke(state);
                    analysisType = default(SetupAnalysisType);
                    SingletonHolder033.Call(ref analysisType, SingletonHolder0332.Invoke(InstanceHolder0222.Invoke(assignAction)) == StructureModelType.PointElement ? SolverAnalysisType.Linear : SolverAnalysisType.Nonlinear);
                    SingletonHolder18.Call(ref analysisType, SingletonHolder0332.Invoke(InstanceHolder0222.Invoke(assignAction)));
                    SingletonHolder139.Invoke(assignSetup, analysisType);
                    break;

                case OpenProjectAction openAction:
                    state = SingletonHolder563.Invoke(state);
                    // Unlike creation and assignment, opening leaves the selection and analysis
                    // type as they were and only sets the material type after StaticHolder63.
                    StaticHolder63.Invoke(state, SingletonHolder094.Invoke(openAction));
                    SingletonHolder0232.Invoke(state, GetMaterialType(StaticHolder96.Invoke(SingletonHolder102.Invoke(SingletonHolder046.Invoke(openAction)))));
                    break;

                // The state is replaced first; ApplySubStructureChange then writes the rebuilt
                // setups into the replaced state.
                case SetCurrentSubStructureId _:
                    state = SingletonHolder563.Invoke(state);
                    // Both setups handed over are taken from the replaced state, and
                    // ApplySubStructureChange stores them back on the paths that reach its final
                    // writes.
                    ApplySubStructureChange(state,
                        SingletonHolder1152.Invoke(StaticHolder73.Invoke(state)),
                        SingletonHolder119.Invoke(StaticHolder47.Invoke(state)),
                        memberState,
                        changeLogger);
                    break;

                case SelectDesignItemAction selectAction:
                    state = SingletonHolder563.Invoke(state);
                    InstanceHolder067.Invoke(state, SingletonHolder060.Invoke(selectAction));

                    // For a LoadCase selection, the selected item's SingletonHolder0422 value is
                    // passed to StaticHolder37 on a setup that is then stored.
                    if (InstanceHolder121.Invoke(SingletonHolder060.Invoke(selectAction)) == SelectedItemType.LoadCase)
                    {
                        ResultsDrawingSetup loadCaseSetup = SingletonHolder1152.Invoke(StaticHolder73.Invoke(state));
                        StaticHolder37.Invoke(loadCaseSetup, SingletonHolder0422.Invoke(SingletonHolder060.Invoke(selectAction)));
                        SingletonHolder09.Invoke(state, loadCaseSetup);
                    }

                    if (InstanceHolder121.Invoke(SingletonHolder060.Invoke(selectAction)) == SelectedItemType.ResultSection)
                    {
                        ResultsDrawingSetup sectionSetup = SingletonHolder1152.Invoke(StaticHolder73.Invoke(state));
                        // concreteSettings is edited through ref calls and then handed to
                        // SingletonHolder133, so the edits reach sectionSetup only through that
                        // call; the second edit passes false.
                        ConcreteDrawingSettings concreteSettings = SingletonHolder024.Invoke(sectionSetup);

                        SingletonHolder0432.Call(ref concreteSettings, SingletonHolder0422.Invoke(SingletonHolder060.Invoke(selectAction)));
                        SingletonHolder1193.Call(ref concreteSettings, false);
                        SingletonHolder133.Invoke(sectionSetup, concreteSettings);

                        SingletonHolder09.Invoke(state, sectionSetup);
                    }
                    break;

                // DeleteLoadCaseAction and ISelectedItemProvider are tested inside this case, so
                // they only take effect for actions that also match this pattern.
                case IChangeModelAction or ReinforcementActionCore:
                    state = SingletonHolder563.Invoke(state);

                    ResultsDrawingSetup changedSetup = SingletonHolder1152.Invoke(StaticHolder73.Invoke(state));

                    // When the view shows MaterialVSCache, a model change switches it to the
                    // concrete or steel material mode, chosen by the state's material type. It
                    // also logs entry 721 against the drawing setup and resets the results type to
                    // Summary.
                    if (InstanceHolder062.Invoke(StaticHolder47.Invoke(state)) == RenderingMode.MaterialVSCache)
                    {
                        var materialDrawingSetup = SingletonHolder119.Invoke(StaticHolder47.Invoke(state));

                        SingletonHolder582.Invoke(materialDrawingSetup, InstanceHolder118.Invoke(state) == MaterialType.concr ? RenderingMode.MaterialConcrete : RenderingMode.MaterialStell);
                        SingletonHolder020.Invoke(changeLogger, SingletonHolder136.Call(0, InstanceHolder099.Invoke(materialDrawingSetup), ResourceStrings.Get(721)));

                        SingletonHolder26.Invoke(state, materialDrawingSetup);
                        InstanceHolder037.Invoke(changedSetup, ResultsType.Summary);
                    }

                    analysisType = InstanceHolder059.Invoke(StaticHolder73.Invoke(state));
                    var currentAnalysisType = AnalysisTypeAccessor.Call(ref analysisType);

                    // Nonlinear, Linear and ExternalLinear are kept; any other solver type is
                    // replaced.
                    if (currentAnalysisType != SolverAnalysisType.Nonlinear && currentAnalysisType != SolverAnalysisType.Linear && currentAnalysisType != SolverAnalysisType.ExternalLinear)
                    {
                        // The range test relies on the enum's numeric order. A value from
                        // ExternalLinear through ExternalNonlinear, for example ExternalNonlinear
                        // itself, becomes ExternalLinear, and a value outside that range becomes
                        // Nonlinear.
                        var newAnalysisType = currentAnalysisType switch
                        {
                            >= SolverAnalysisType.ExternalLinear and <= SolverAnalysisType.ExternalNonlinear => SolverAnalysisType.ExternalLinear,
                            _ => SolverAnalysisType.Nonlinear
                        };

                        analysisType = default(SetupAnalysisType);
                        SingletonHolder033.Call(ref analysisType, newAnalysisType);
                        var existingAnalysisType = InstanceHolder059.Invoke(changedSetup);
                        // Only the solver type is new; the second part is set from the changed
                        // setup's current analysis type through SingletonHolder723.
                        SingletonHolder18.Call(ref analysisType, SingletonHolder723.Call(ref existingAnalysisType));
                        SingletonHolder139.Invoke(changedSetup, analysisType);

                        InstanceHolder037.Invoke(changedSetup, ResultsType.Summary);

                        // Two log entries, 748 and 773, are written against the results setup
                        // whenever the analysis type is replaced.
                        SingletonHolder020.Invoke(changeLogger, SingletonHolder136.Call(0, InstanceHolder099.Invoke(changedSetup), ResourceStrings.Get(748)));
                        SingletonHolder020.Invoke(changeLogger, SingletonHolder136.Call(0, InstanceHolder099.Invoke(changedSetup), ResourceStrings.Get(773)));
                    }

                    if (action is ISelectedItemProvider selectedItemProvider)
                    {
                        InstanceHolder067.Invoke(state, SingletonHolder0222.Invoke(selectedItemProvider));
                    }
                    else
                    {
                        // The as cast yields null when StaticHolder53 returns something other than
                        // a SelectedItem, so the selection can end up null here.
                        InstanceHolder067.Invoke(state, StaticHolder53.Invoke(SelectedItemAccessor.Invoke(state)) as SelectedItem);
                    }

                    if (action is DeleteLoadCaseAction deleteAction)
                    {
                        // Only when the results setup's SingletonHolder1252 value equals the
                        // action's InstanceHolder129 value is it replaced with the value derived
                        // from InstanceHolder008, and entry 796 logged.
                        if (SingletonHolder1252.Invoke(StaticHolder73.Invoke(state)) == InstanceHolder129.Invoke(deleteAction))
                        {
                            StaticHolder37.Invoke(changedSetup, SingletonHolder0422.Invoke(InstanceHolder008.Invoke(deleteAction)));

                            SingletonHolder020.Invoke(changeLogger, SingletonHolder136.Call(0, InstanceHolder099.Invoke(changedSetup), ResourceStrings.Get(796)));
                        }
                    }

                    // Every path through this case ends by storing changedSetup, including when no
                    // branch above changed it.
                    SingletonHolder09.Invoke(state, changedSetup);
                    break;

                // The when clause scans the aggregated items. Without an AssignCrossSectionAction
                // among them, the action matches no case and the state is returned as passed.
                case AggregatedAction aggregatedAction when aggregatedAction.Any(item => item is AssignCrossSectionAction):
                    state = SingletonHolder563.Invoke(state);
                    InstanceHolder067.Invoke(state, StaticHolder53.Invoke(SelectedItemAccessor.Invoke(state)) as SelectedItem);
                    break;

                case SetDrawingSetupAction drawingSetupAction:
                    // The lambda captures the state variable itself, which is reassigned right
                    // after, so it compares against whichever state object that variable holds
                    // when ChangeLogRecorder runs it.
                    ChangeLogRecorder.Invoke(changeLogger, () => ObjectDiffTools.GetDifferences<PrideZa.SMemberStore.States.DrawingSetup>(StaticHolder47.Invoke(state), SingletonHolder183.Invoke(drawingSetupAction)));

                    state = SingletonHolder563.Invoke(state);
                    SingletonHolder26.Invoke(state, SingletonHolder183.Invoke(drawingSetupAction));
                    break;

                case SetResultsDrawingSetupAction resultsDrawingSetupAction:
                    ChangeLogRecorder.Invoke(changeLogger, () => ObjectDiffTools.GetDifferences<ResultsDrawingSetup>(StaticHolder73.Invoke(state), InstanceHolder057.Invoke(resultsDrawingSetupAction)));

                    state = SingletonHolder563.Invoke(state);
                    SingletonHolder09.Invoke(state, InstanceHolder057.Invoke(resultsDrawingSetupAction));

                    // The drawing setup stays as it is when it already shows MaterialVSCache or
                    // the new results type is Summary. Otherwise it is switched to
                    // MaterialVSCache, the difference is logged and the setup is stored.
                    if (InstanceHolder062.Invoke(StaticHolder47.Invoke(state)) == RenderingMode.MaterialVSCache || SingletonHolder852.Invoke(StaticHolder73.Invoke(state)) == ResultsType.Summary)
                    {
                        break;
                    }

                    var cacheDrawingSetup = SingletonHolder119.Invoke(StaticHolder47.Invoke(state));

                    SingletonHolder582.Invoke(cacheDrawingSetup, RenderingMode.MaterialVSCache);
                    ChangeLogRecorder.Invoke(changeLogger, () => ObjectDiffTools.GetDifferences<PrideZa.SMemberStore.States.DrawingSetup>(StaticHolder47.Invoke(state), cacheDrawingSetup));

                    SingletonHolder26.Invoke(state, cacheDrawingSetup);
                    break;

                case SetConcreteDrawingSettingsAction concreteSettingsAction:
                    ChangeLogRecorder.Invoke(changeLogger, () => ObjectDiffTools.GetDifferences<ConcreteDrawingSettings>(SingletonHolder024.Invoke(StaticHolder73.Invoke(state)), InstanceHolder0042.Invoke(concreteSettingsAction)));

                    state = SingletonHolder563.Invoke(state);
                    // The settings are then applied to the setup read back from the state after it
                    // has been replaced through SingletonHolder09.
                    SingletonHolder09.Invoke(state, SingletonHolder1152.Invoke(StaticHolder73.Invoke(state)));

                    SingletonHolder133.Invoke(StaticHolder73.Invoke(state), InstanceHolder0042.Invoke(concreteSettingsAction));
                    break;

                case SetCurrentStabilityShape stabilityShapeAction:
                {
                    state = SingletonHolder563.Invoke(state);
                    ResultsDrawingSetup shapeSetup = SingletonHolder1152.Invoke(StaticHolder73.Invoke(state));

                    // The graph shape and StaticHolder37's value both come from the action. The
                    // difference is logged against the state's setup before shapeSetup is stored.
                    GraphShapeAccessor.Invoke(shapeSetup, InstanceHolder0922.Invoke(stabilityShapeAction));
                    StaticHolder37.Invoke(shapeSetup, StaticHolder139.Invoke(stabilityShapeAction));

                    ChangeLogRecorder.Invoke(changeLogger, () => ObjectDiffTools.GetDifferences<ResultsDrawingSetup>(StaticHolder73.Invoke(state), shapeSetup));

                    SingletonHolder09.Invoke(state, shapeSetup);
                    break;
                }

                case SetSelectedViewAction selectedViewAction:
                    state = SingletonHolder563.Invoke(state);
                    SingletonHolder383.Invoke(state, SingletonHolder071.Invoke(selectedViewAction));
                    break;
            }

            // This is the replaced object when a case ran, and the argument otherwise.
            return state;
        }

        /// <summary>
        /// Chooses the selection, load case and analysis type after the substructure changes,
        /// according to material and model type. For any other material than steel, the first real
        /// member is selected and the first load case is passed to StaticHolder37. Only
        /// PointElement models then choose the analysis type from the available results, switch the
        /// drawing setup to MaterialConcrete, log entry 721 and store both setups.
        /// </summary>
        private static void ApplySubStructureChange(AppStateNotPersistent state, ResultsDrawingSetup resultsDrawingSetup, PrideZa.SMemberStore.States.DrawingSetup drawingSetup, SMemberState memberState, ChangeLogger changeLogger)
        {
            SetupAnalysisType analysisType;
            // Steel: select the first load case, pass that selection's value to StaticHolder37,
            // set Nonlinear analysis with the model's type, store both setups and stop.
            if (InstanceHolder118.Invoke(state) == MaterialType.steel)
            {
                InstanceHolder067.Invoke(state, SingletonHolder52.Call(GetFirstLoadCaseId(SingletonHolder115.Invoke(memberState)), SelectedItemType.LoadCase, -1));

                StaticHolder37.Invoke(resultsDrawingSetup, SingletonHolder0422.Invoke(SelectedItemAccessor.Invoke(state)));

                analysisType = default(SetupAnalysisType);
                SingletonHolder033.Call(ref analysisType, SolverAnalysisType.Nonlinear);
                SingletonHolder18.Call(ref analysisType, SingletonHolder0332.Invoke(SingletonHolder115.Invoke(memberState)));
                SingletonHolder139.Invoke(resultsDrawingSetup, analysisType);

                SingletonHolder09.Invoke(state, resultsDrawingSetup);
                SingletonHolder26.Invoke(state, drawingSetup);
                return;
            }

            InstanceHolder067.Invoke(state, SingletonHolder52.Call(GetFirstMemberId(SingletonHolder115.Invoke(memberState)), SelectedItemType.RealMember, -1));

            // Here the load case id goes straight to StaticHolder37, while the steel branch routes
            // it through the selection first.
            StaticHolder37.Invoke(resultsDrawingSetup, GetFirstLoadCaseId(SingletonHolder115.Invoke(memberState)));

            if (SingletonHolder0332.Invoke(SingletonHolder115.Invoke(memberState)) != StructureModelType.PointElement)
            {
                return;
            }

            var results = InstanceHolder0802.Invoke(memberState);
            // Each step runs only when the one before it gave a non-null value, so a missing link
            // leaves the later results null.
            var femResults = results is null ? null : InstanceHolder126.Call(results);
            var checkResults = results is null ? null : SingletonHolder11.Call(results);
            var firstNlaResults = checkResults is null ? null : SingletonHolder702.Call(checkResults);
            var secondNlaResults = checkResults is null ? null : SingletonHolder1173.Call(checkResults);

            // Operator precedence reads this as femResults is null, or both NLA results null;
            // either way Linear is chosen.
            if (femResults is null || firstNlaResults is null && secondNlaResults is null)
            {
                analysisType = default(SetupAnalysisType);
                SingletonHolder033.Call(ref analysisType, SolverAnalysisType.Linear);
                SingletonHolder18.Call(ref analysisType, SingletonHolder0332.Invoke(SingletonHolder115.Invoke(memberState)));
                SingletonHolder139.Invoke(resultsDrawingSetup, analysisType);
            }
            else
            {
                // When both results exist, both blocks run and the later ExternalNonlinear value
                // is the one left on the setup. With only the second result, ExternalLinear stays.
                if (secondNlaResults is not null)
                {
                    analysisType = default(SetupAnalysisType);
                    SingletonHolder033.Call(ref analysisType, SolverAnalysisType.ExternalLinear);
                    SingletonHolder18.Call(ref analysisType, SingletonHolder0332.Invoke(SingletonHolder115.Invoke(memberState)));
                    SingletonHolder139.Invoke(resultsDrawingSetup, analysisType);
                }

                if (firstNlaResults is not null)
                {
                    analysisType = default(SetupAnalysisType);
                    SingletonHolder033.Call(ref analysisType, SolverAnalysisType.ExternalNonlinear);
                    SingletonHolder18.Call(ref analysisType, SingletonHolder0332.Invoke(SingletonHolder115.Invoke(memberState)));
                    SingletonHolder139.Invoke(resultsDrawingSetup, analysisType);
                }
            }

            SingletonHolder582.Invoke(drawingSetup, RenderingMode.MaterialConcrete);

            SingletonHolder020.Invoke(changeLogger, SingletonHolder136.Call(0, InstanceHolder099.Invoke(drawingSetup), ResourceStrings.Get(721)));

            SingletonHolder09.Invoke(state, resultsDrawingSetup);
            SingletonHolder26.Invoke(state, drawingSetup);
        }

        /// <summary>
        /// Returns the id of the first load case, read with InstanceHolder1012 from index 0, or -1
        /// when the model, substructure, loading or load case list is null or the count is zero or
        /// less. An exception in that chain is caught. The handler repeats the loading lookup and,
        /// if loading is found, invokes InstanceHolder083 on its load cases before -1 is returned.
        /// </summary>
        private static int GetFirstLoadCaseId(InputModel inputModel)
        {
            try
            {
                var subStructure = inputModel is null ? null : SingletonHolder102.Call(inputModel);
                var loading = subStructure is null ? null : SingletonHolder942.Invoke(subStructure);
                var loadCases = loading is null ? null : InstanceHolder085.Invoke(loading);

                var w = loadCases == null || InstanceHolder056.Invoke(loadCases) <= 0 ? -1 : InstanceHolder1012.Invoke(SingletonHolder089.Invoke(loadCases, 0));

                return w;
            }
            catch (Exception)
            {
                // it is not fatal error just select default LC
                var subStructure = inputModel is null ? null : SingletonHolder102.Call(inputModel);
                var loading = subStructure is null ? null : SingletonHolder942.Invoke(subStructure);
                if (loading is not null)
                {
                    InstanceHolder083.Invoke(InstanceHolder085.Invoke(loading));
                }
            }

            // Reached only after an exception, since the try block returns on every other path.
            return -1;
        }

        /// <summary>
        /// Same lookup as GetFirstLoadCaseId, over the geometry's members, but without exception
        /// handling, so an exception from these calls reaches the caller.
        /// </summary>
        private static int GetFirstMemberId(InputModel inputModel)
        {
            var subStructure = inputModel is null ? null : SingletonHolder102.Call(inputModel);
            var geometry = subStructure is null ? null : StaticHolder96.Invoke(subStructure);
            var members = geometry is null ? null : InstanceHolder0942.Invoke(geometry);

            var w = members == null || SingletonHolder1072.Invoke(members) <= 0 ? -1 : InstanceHolder1012.Invoke(SingletonHolder73.Invoke(members, 0));

            return w;
        }

        /// <summary>
        /// Returns concr as soon as any element of any item in any design member has a material,
        /// reached through the accessor chain at index 0, that is an IMatConcrete. Otherwise,
        /// including for geometry with no members, it returns steel.
        /// </summary>
        private static MaterialType GetMaterialType(ISubStructureGeometry geometry)
        {
            foreach (var designMember in InstanceHolder0942.Invoke(geometry))
            {
                var items = SingletonHolder123.Invoke(DesignMemberUnwrapper.Invoke(designMember));

                if (items.Any(item => MemberElementsAccessor.Invoke(item as IMember1D)
                    .Any(element => InstanceHolder074.Invoke(InstanceHolder022.Invoke(SingletonHolder067.Invoke(SingletonHolder091.Invoke(ElementAccessor.Invoke(element))), 0)) is IMatConcrete)))
                    return MaterialType.concr;
            }

            return MaterialType.steel;
        }
    }
}
