/*
 * Draws an SMember state into a 3D viewport through a lazily created scene controller, choosing
 * between a results view and a model view. Render reads the steel structure model and gathers each
 * connection's data repository by connection id. It then either hands the results to the
 * controller, or sets the drawing flags from the kind of the selected presentation data and
 * derives a scene action from the state's recorded changes before drawing. The viewport given to
 * SetViewport is shared by ZoomAll and the controller, and the controller is built from the
 * viewport held at its first use. Preference changes published on the event aggregator redraw the
 * store's current state.
 */
using AnalysisModel;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Structure;
using SyneLin.WsBase;
using PrideZa.SMember.Services.Scene3D;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember.Services
{
    public class PresentationService : IPresentationService
    {
        /// <summary>
        /// Connection setup passed to every results render; it is built once per service around a
        /// SteelSetupECEN instance.
        /// </summary>
        private readonly IConnectionSetup connectionSetup = new ConnectionSetup { SteelSetup = new SteelSetupECEN() };
        /// <summary>
        /// Created on the first access to Value, from whatever viewport is held at that moment. A
        /// viewport set afterwards does not replace it, so SetViewport should come before the first
        /// render, zoom or preference change.
        /// </summary>
        private readonly Lazy<Scene3DStructureController> sceneController;
        private IViewport viewport;

        private Redux.IStore<SMemberState> store;
        private IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> modelBuilder;

        public PresentationService(Prism.Events.IEventAggregator? ea, Redux.IStore<SMemberState> store,
          IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> modelBuilder)
        {
            this.store = store;
            this.modelBuilder = modelBuilder;

            sceneController = new Lazy<Scene3DStructureController>(this.CreateSceneController);
            // Without an event aggregator, preference changes are never observed.
            if (ea != null)
            {
                // Subscribe to Ea if provided
                ea.GetEvent<ApplicationPreferencesChangedEvent>().Subscribe((Action<bool>)this.OnApplicationPreferencesChanged, Prism.Events.ThreadOption.UIThread);
            }
        }

        public void Render(SMemberState model, bool zoomAll)
        {
            // A state whose structure model is not a steel structure model, including a null one,
            // draws nothing.
            var connection = model.StructureModel as ISteelStructureModel;

            if (connection == null)
                return;

            var connectionDataRepositories = new Dictionary<int, IConnectionDataRepository>();

            // If two entries share a connection id, the later one's repository wins, because the
            // indexer overwrites.
            foreach (var connInSubstruct in connection.Structure.ConnInSubstructs)
            {
                connectionDataRepositories[connInSubstruct.Connection.Id] = connInSubstruct.DataRepository;
            }
            var resDrawSetup = model.Presentation.ResultsDrawingSetup;

            // The results view is used only when results mode is chosen and HasResults finds data
            // for the chosen analysis type. Results mode with no results falls through to the
            // model view below.
            if (model.Presentation.DrawingSetup.RenderingMode == RenderingMode.Results
              && HasResults(model?.Results, resDrawSetup))
                sceneController.Value.RenderResults(
                  model.PresentationData,
                  model.Presentation.DrawingSetup,
                  resDrawSetup,
                  connectionDataRepositories,
                  connectionSetup,
                  zoomAll,
                  model.Changes,
                  modelBuilder);
            else
            {
                var modelData = model.PresentationData;
                var modelDrawing = model.Presentation.DrawingSetup;

                #region ResDrawSetup

                // Each flag follows the runtime type of the selected presentation data. A load
                // case shows loads, a reinforcement group shows reinforcement, and connection
                // command data shows the connection scoped to its data id; the structure is always
                // shown.
                modelDrawing.ShowLoads = modelData.Data is ILoadCase;
                modelDrawing.ShowStructure = true;

                modelDrawing.ShowReinforcement = modelData.Data is IReinforcementGroup;
                modelDrawing.ShowConnection = modelData.Data is ConnectionCmdData;
                if (modelDrawing.ShowConnection)
                    modelDrawing.ScopeId = (modelData.Data as ConnectionCmdData).ConnectionDataId;

                #endregion

                // The scene action and the reinforced member are written into the drawing setup
                // before it is handed to the controller.
                this.UpdateSceneAction(model, modelDrawing);

                sceneController.Value.Render(modelData, modelDrawing, resDrawSetup, connectionDataRepositories, zoomAll, modelBuilder);
            }
        }

        /// <summary>
        /// Draws the state; another name of <see cref="Render"/>, which the module's store
        /// subscription and the wizard call.
        /// </summary>
        public void Update(SMemberState state, bool zoomAll) => Render(state, zoomAll);

        /// <summary>
        /// Refresh, Update and Render share one path, and the state drawn is the one passed in, not
        /// the store's.
        /// </summary>
        public void RefreshViewport(SMemberState state, bool zoomAll) => Render(state, zoomAll);

        /// <summary>
        /// Draws the project just opened in the store, zoomed to fit.
        /// </summary>
        public void CreateModelView() => Render(store.GetState(), true);

        /// <summary>
        /// The scene (its viewport) that the presentation draws into; another name of <see cref="SetViewport"/>.
        /// </summary>
        public void SetScene(object scene) => SetViewport(scene);

        /// <summary>
        /// Same as SetViewport, including its cast.
        /// </summary>
        public void AssignViewport(object viewport) => SetViewport(viewport);

        /// <summary>
        /// Same as ZoomAll, so it is put off in the same way while the viewport is not initialized.
        /// </summary>
        public void ZoomFit() => ZoomAll();

        /// <summary>
        /// Sets viewport that is used to rendering model.
        /// </summary>
        /// <param name="viewport">IViewport as object</param>
        public void SetViewport(object viewport)
        {
            // The cast throws InvalidCastException for any non-null object that is not an
            // IViewport. Null is accepted and makes ZoomAll do nothing.
            this.viewport = (IViewport)viewport;
        }

        /// <summary>
        /// Zoom all elements in viewport.
        /// </summary>
        public void ZoomAll()
        {
            if (viewport != null)
            {
                var isInit = viewport.IsInitialized;
                if (isInit)
                {
                    sceneController.Value.ZoomAll();
                }
                else
                {
                    // While the viewport is not yet initialized, the zoom waits for its next
                    // post-render event, where OnScenePostRender tries it again.
                    viewport.ScenePostRender += this.OnScenePostRender;
                }
            }

        }

        private void OnApplicationPreferencesChanged(bool changed)
        { 
            // The bool argument is not read. The controller is refreshed first so that the redraw
            // of the store's current state uses the new preferences, without zooming.
            sceneController.Value.ApplyPreferences();
            if (store != null)
                this.Render(store.GetState(), false);
        }

        private static bool HasResults(Results results, ResultsDrawingSetup resDrawSetup)
        {
            // With no results data at all there is no results view, whatever the analysis type.
            if (results?.ResultsData == null)
                return false;
            SetupAnalysisType analysisType = resDrawSetup.AnalysisType;
            // Each solver analysis type needs its own result container; Sa and StabilityAnalysis
            // both look at StabilityResults.
            switch (analysisType.ToSolverAnalysisType())
            {
                case SolverAnalysisType.Esa:
                    return results?.CheckResults?.Storage != null;
                case SolverAnalysisType.Pa:
                    var resPSA = results.AnalysisResults?.PlasticityResults;
                    return resPSA != null;
                case SolverAnalysisType.Sa :
                    var resSASMember = results.AnalysisResults?.StabilityResults;
                    return resSASMember != null;
                case SolverAnalysisType.RestrAnalyse:
                    var resPaSMember = results.AnalysisResults?.RestrainedPlasticityResults;
                    return resPaSMember != null;
                case SolverAnalysisType.NlAnalyse:
                    var resNLA = results.AnalysisResults?.NlaResults;
                    return resNLA != null;
                case SolverAnalysisType.StabilityAnalysis:
                    var resStrMember = results.AnalysisResults?.StabilityResults;
                    return resStrMember != null;
                case SolverAnalysisType.NLPrefLogApprox:
                    var resNLPASMember = results.AnalysisResults?.NlpaResults;
                    return resNLPASMember != null;
                default:
                    // Types not listed count as having results once ResultsData exists.
                    return true;
            }
        }

        private static bool IsNoCaseSelected(ResultsDrawingSetup resDrawSetup)
        {
            // Negative case numbers count as no selection too, not only zero.
            return resDrawSetup.DataCase <= 0; // 0 means no case selected
        }

        private void OnScenePostRender(object sender, EventArgs e)
        {
            // Unsubscribing first makes each deferred zoom fire once. ZoomAll then checks
            // initialization again and subscribes anew if the viewport is still not ready.
            viewport.ScenePostRender -= this.OnScenePostRender;
            ZoomAll();
        }

        /// <summary>
        /// Derives the scene action from the state's changes. For example, changes LoadCase then
        /// ReinfSection give LoadCases and then ReLoaded, so ReLoaded is kept, because the last
        /// matching change wins.
        /// </summary>
        private void UpdateSceneAction(SMemberState state, DrawingSetup drawingSetup)
        {
            SceneAction? sceneActionNeeded = null;
            // Cleared at the start so that a reinforced member from an earlier render does not
            // carry over; only a ReinforcedDesignMember change sets it again.
            drawingSetup.ReinforcedMember = null;

            foreach (var difference in state.Changes)
            {
                if (difference.ObjectType == typeof(LoadCase))
                {
                    sceneActionNeeded = MergeSceneAction(sceneActionNeeded, SceneAction.LoadCases);
                }
                else if (difference.ObjectType == typeof(Point3D))
                {
                    // A change to a Point3D, PointOnLine or Element1D ends the scan at once with
                    // NoAction and ignores every other change. A reinforced member already picked
                    // up stays set.
                    drawingSetup.SceneAction = SceneAction.NoAction;
                    return;
                }
                else if (difference.ObjectType == typeof(PointOnLine))
                {
                    drawingSetup.SceneAction = SceneAction.NoAction;
                    return;
                }
                else if (difference.ObjectType == typeof(PointSupportNode))
                {
                    sceneActionNeeded = MergeSceneAction(sceneActionNeeded, SceneAction.Connection);
                }
                else if (difference.ObjectType == typeof(ReinfSection))
                {
                    sceneActionNeeded = MergeSceneAction(sceneActionNeeded, SceneAction.ReLoaded);
                    drawingSetup.ReinforcedMember = null;
                }
                else if (difference.ObjectType == typeof(ReinforcedDesignMember))
                {
                    var reinforcedMember = state.GetReinforcedMember(difference.Value);
                    drawingSetup.ReinforcedMember = reinforcedMember;
                    sceneActionNeeded = MergeSceneAction(sceneActionNeeded, SceneAction.ReLoaded);
                }
                else if (difference.ObjectType == typeof(DrawingSetup)
                  && difference.Differences
                    .Any(p => p.PropName == nameof(DrawingSetup.connectionResultType)))
                {
                    sceneActionNeeded = MergeSceneAction(sceneActionNeeded, SceneAction.Results);
                }
                else if (difference.ObjectType == typeof(Element1D))
                {
                    drawingSetup.SceneAction = SceneAction.NoAction;
                    return;
                }
            }

            // With no matching change this is the default SceneAction value.
            drawingSetup.SceneAction = sceneActionNeeded.GetValueOrDefault();
        }
        /// <summary>
        /// Replaces the pending action with the new one unless NoAction is already pending, which
        /// then sticks. For example, null plus LoadCases gives LoadCases, LoadCases plus Connection
        /// gives Connection, and NoAction plus Results stays NoAction.
        /// </summary>
        private static SceneAction? MergeSceneAction(SceneAction? changesNeeded,
          SceneAction newChange)
        {
            if (changesNeeded.HasValue == false ||
                changesNeeded.Value != SceneAction.NoAction)
            {
                changesNeeded = newChange;
            }

            return changesNeeded;
        }

        private Scene3DStructureController CreateSceneController()
        {
            // Uses the viewport field as it is when Lazy first asks for the controller, which is
            // null if SetViewport has not been called yet.
            return new Scene3DStructureController(viewport);
        }
    }
}
