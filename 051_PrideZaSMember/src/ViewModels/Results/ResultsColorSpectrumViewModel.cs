/*
 * Keeps a 2D results scene in step with a Redux store of member state. The constructor builds
 * fixed drawing, check and connection setups and then subscribes. The subscription passes a state
 * on only when its results, FEM results, results drawing setup or drawing setup differ from the
 * previous emission. OnStateChanged copies store settings into the held setups, picks one scene
 * factory from the rendering mode, result type, analysis type and concrete presentation settings,
 * and assigns its output to Scene. When no branch matches, an empty scene is assigned.
 */
using System;
using System.Reactive.Linq;
using AnalysisModel;
using ConModeler.ConnectionPlugIn;
using PrideZa.Structure.Results;
using PrideZa.SMemberStore.States;
using CI.SceneDrw2D;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.UI;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using Prism.Services.Dialogs;
using Redux;
using ResultsDrawingSetup = PrideZa.Structure.Presentation.ResultsDrawingSetup;

namespace PrideZa.SMember.ViewModels.Results
{
    public sealed class ResultsColorSpectrumViewModel : ReduxViewModelBase
    {
        /// <summary>
        /// Backing field for Scene, replaced on each handled state change.
        /// </summary>
        private Scene2D myScene;

        /// <summary>
        /// Built once and then changed in place on every state change by UpdateDrawingSetup and the
        /// ShowAct assignment, so its settings carry over between calls; only the cross-section
        /// factory receives it.
        /// </summary>
        private readonly ConnectionDrawingSetup drawingSetup;

        /// <summary>
        /// Held setup that UpdateCheckSetup refreshes from the results drawing setup on each state
        /// change; only the cross-section factory reads it.
        /// </summary>
        private readonly CheckSetupData checkSetup;

        /// <summary>
        /// Connection setup with an ECEN steel setup, passed only to the cross-section scene
        /// factory.
        /// </summary>
        private readonly IConnectionSetup connectionAnalysisSetup;

        /// <summary>
        ///   Initializes a new instance of the <see cref="ResultsColorSpectrumViewModel" /> class.
        /// </summary>
        /// <param name="store">redux store</param>
        public ResultsColorSpectrumViewModel(IStore<SMemberState> store)
            : base(store, (IDialogService)null)
        {
            // Starting values: stress task in both operation and active modes, geometry hidden and
            // nothing selectable; later store updates may overwrite them.
            ConnectionDrawingSetup connectionDrawingSetup = new ConnectionDrawingSetup();
            connectionDrawingSetup.DiagramMode = 1;
            connectionDrawingSetup.ShowGeometry = false;
            connectionDrawingSetup.IsSelectable = false;
            connectionDrawingSetup.OperationMode = TaskIdent.Stress;
            connectionDrawingSetup.ActiveTask = TaskIdent.Stress;
            drawingSetup = connectionDrawingSetup;
            CheckSetupData checkSetupData = new CheckSetupData();
            checkSetupData.Catalog = 1;
            checkSetupData.TableType = CheckSetupData.TypeTable.Code;
            checkSetupData.CodeIndex = 1;
            checkSetup = checkSetupData;
            ConnectionSetup connectionSetup = new ConnectionSetup();
            connectionSetup.SteelSetup = new SteelSetupECEN();
            connectionAnalysisSetup = connectionSetup;
            // Comes after every field is assigned, because OnStateChanged reads all three setups.
            SubscribeStoreChanges();
        }

        /// <summary>
        ///   Gets the scene
        /// </summary>
        public Scene2D Scene
        {
            get => 
                myScene;
            private set
            {
                SetProperty(ref myScene, value);
            }
        }

        protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
        {
            // The anonymous-type key compares its four members with Equals, so changes to other
            // parts of the state, such as the project alone, do not trigger a redraw.
            return ((IObservable<SMemberState>)store)
                .DistinctUntilChanged(s => new
                {
                    Results = s?.Results,
                    FemResults = s?.Results?.FemResults,
                    ResultsDrawingSetup = s?.NotPersistent?.ResultsDrawingSetup,
                    DrawingSetup = s?.NotPersistent?.DrawingSetup
                })
                .Subscribe(OnStateChanged);
        }

        private void OnStateChanged(SMemberState s)
        {
            // Runs before any branch, so the held setups are updated even when the result is an
            // empty scene.
            ResultsControlPanelFactory.UpdateDrawingSetup(s.NotPersistent.DrawingSetup, s.NotPersistent.ResultsDrawingSetup, drawingSetup);
            ResultsControlPanelFactory.UpdateCheckSetup(s.NotPersistent.ResultsDrawingSetup, checkSetup);
            DrawingSetup drawingSettings = s.NotPersistent.DrawingSetup;
            ResultsDrawingSetup resultsSelection = s.NotPersistent.ResultsDrawingSetup;
            // Only the Results rendering mode with both FEM and check results present can produce
            // a non-empty scene; every other case ends at the final empty-scene assignment.
            if (drawingSettings.RenderingMode == RenderingMode.Results)
            {
                FemResults femResults = s?.Results?.FemResults;
                if (femResults != null)
                {
                    SMemberCheckResults sMemberCheckResults = s?.Results?.SMemberCheckResults;
                    if (sMemberCheckResults != null)
                    {
                        drawingSetup.ShowAct = true;
                        var project = s.Project;
                        // A FEM result of a connection model goes to the FEM-from-connection
                        // scene, unless its analysis is a simple joint.
                        if (resultsSelection.ResultsType == ResultsType.Fem
                            && resultsSelection.AnalysisType.ModelType == StructureModelType.Connection
                            && resultsSelection.AnalysisType.AnalysisType != SolverAnalysisType.SimpleJoint)
                        {
                            Scene = ResultsControlPanelFactoryFeMfromConnectionViewModel.CreateScene(project, resultsSelection);
                            return;
                        }

                        SolverAnalysisType analysisType = resultsSelection.AnalysisType.AnalysisType;
                        // Any other selected result type whose analysis is not SimpleJoint, Nla or
                        // GeneralSection gets the cross-section scene. For example, Fem results of
                        // a non-connection model take this path.
                        if (resultsSelection.ResultsType != ResultsType.None
                            && analysisType != SolverAnalysisType.SimpleJoint
                            && analysisType != SolverAnalysisType.Nla
                            && analysisType != SolverAnalysisType.GeneralSection)
                        {
                            Scene = ResultsControlPanelFactoryCrossSectionViewModel.CreateScene(project, drawingSetup, checkSetup, connectionAnalysisSetup);
                            return;
                        }

                        // Nla and GeneralSection enter this block only when the level is Member or
                        // the value type is Overview. Otherwise they skip the SimpleJoint test and
                        // end in an empty scene.
                        if (analysisType == SolverAnalysisType.Nla || analysisType == SolverAnalysisType.GeneralSection)
                        {
                            ConcreteDrawingSettings sMemberResultsSettings = resultsSelection.SMemberResultsSettings;
                            if (sMemberResultsSettings.ResultsLevel == ResultsLevel.Member
                                || sMemberResultsSettings.ConcretePresentationValueType == ConcretePresentationValueType.Overview)
                            {
                                // Reads from project.Results rather than the state's Results.
                                // LoadActions is the default, and GeneralSection swaps it for
                                // LoadActionResults.
                                FrameNLAAnalysisResults loadActions = project.Results.SMemberCheckResults.LoadActions;
                                if (analysisType == SolverAnalysisType.GeneralSection)
                                {
                                    loadActions = project.Results.SMemberCheckResults.LoadActionResults;
                                }

                                // If the drawing setup cannot be converted for this analysis type,
                                // an empty scene is shown instead.
                                if (!ResultsControlPanelFactory.ConvertDrawingSetup(analysisType, s))
                                {
                                    Scene = ResultsControlPanelFactory.CreateEmptyScene();
                                    return;
                                }

                                // Overview and any unlisted value type reach the default case and
                                // give an empty scene.
                                switch (sMemberResultsSettings.ConcretePresentationValueType)
                                {
                                    case ConcretePresentationValueType.Deformation:
                                    case ConcretePresentationValueType.InternalForces:
                                        Scene = ResultsControlPanelFactoryFeMfromConnectionViewModel.CreateScene(project, resultsSelection);
                                        return;
                                    case ConcretePresentationValueType.Capacity:
                                    case ConcretePresentationValueType.Interaction:
                                    case ConcretePresentationValueType.Stiffness:
                                    case ConcretePresentationValueType.Cracks:
                                        // Returning here leaves Scene as it was, without assigning
                                        // an empty scene.
                                        if (sMemberResultsSettings.ResultsLevel != ResultsLevel.Member)
                                        {
                                            return;
                                        }
                                        Scene = ResultsControlPanelFactoryLoadActionViewModel.CreateScene(project, resultsSelection, loadActions);
                                        return;
                                    case ConcretePresentationValueType.Stress:
                                    case ConcretePresentationValueType.Strain:
                                        // The Concrete component uses the resultal scene, and
                                        // every other component uses the elastic scene.
                                        if (sMemberResultsSettings.ConcretePresentationComponent == SectionResultComponent.Concrete)
                                        {
                                            Scene = ResultsControlPanelFactoryResultalViewModel.CreateScene(project, resultsSelection, loadActions);
                                            return;
                                        }
                                        Scene = ResultsControlPanelFactoryElasticViewModel.CreateScene(project, resultsSelection, loadActions);
                                        return;
                                    default:
                                        Scene = ResultsControlPanelFactory.CreateEmptyScene();
                                        return;
                                }
                            }
                        }

                        // SimpleJoint arrives here with any result type, including None, because
                        // the earlier branches exclude it.
                        if (analysisType == SolverAnalysisType.SimpleJoint)
                        {
                            Scene = ResultsControlPanelFactorySimpleJointViewModel.CreateScene(project, resultsSelection);
                            return;
                        }
                        // Reached, for example, by a None result type with an analysis other than
                        // SimpleJoint.
                        Scene = ResultsControlPanelFactory.CreateEmptyScene();
                        return;
                    }
                }
            }
            // Covers a non-Results rendering mode, missing FEM results and missing check results.
            Scene = ResultsControlPanelFactory.CreateEmptyScene();
        }
    }
}
