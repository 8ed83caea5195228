/*
 * Draws the active project's structure into a 3D viewport as an edit drawing and a results
 * drawing, both built by one lazily created scene controller. Rendering reads the project,
 * presentation model and drawing setups from the given state. A preferences change repaints and
 * re-renders from the store without zooming. Zooming waits for the viewport to load when it is not
 * yet initialised.
 */
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Redux;
using System;
using CI.GraphicModel;
using PrideZa.Services.Scene3D;
using PrideZa.Store.Actions;
using PrideZa.AppAutomation;
using Prism.Events;
using SyneLin.WsBase;
using PrideZa.Store.Presentation;

namespace PrideZa.Services
{
    public class PresentationService : IPresentationService
    {
        private Lazy<Scene3DStructureController> _structureController;

        private IStore<State> Store;
        private IViewport Viewport = null;        

        private readonly IModuleService _moduleService;

        public PresentationService(IEventAggregator ea, IStore<State> store, IModuleService moduleService)
        {
            _moduleService = moduleService;
            Store = store;
            // The lambda reads Viewport on the first Value access, so a SetViewport call made
            // after that does not reach the existing controller.
            _structureController = new Lazy<Scene3DStructureController>(() => new Scene3DStructureController(Viewport, _moduleService));

            if (ea != null)
            {
                // ThreadOption.UIThread makes the repaint and re-render run on the UI thread; with
                // no aggregator, preference changes are never received.
                var subscriptionToken = ea.GetEvent<ApplicationPreferencesChangedEvent>().Subscribe(ApplicationPreferencesChanged, ThreadOption.UIThread);
            }
        }

        public void Render(State model, bool zoomAll)
        {
            var project = model.Application.GetActiveIdeaProject();

            var structModel = project?.ServiceInputParam?.GetAnalyticalModel();

            // No active project, input parameters or analytical model means nothing is drawn.
            if (structModel == null)
                return;

            IPresentationData presentationModel = model.Application.GetPresentationModelProject();

            var initPresentation = model.Application.GetDrawingSetup();
            var resultPresentation = model.Application.GetResultsDrawingSetup();

            // Marks the edit setup for scene initialisation before the edit drawing is created from it.
            CopyPresentationSetup(model, initPresentation);

            _structureController.Value.CreateEditDrawing(presentationModel, initPresentation, zoomAll);
            _structureController.Value.CreateResultDrawing(presentationModel, resultPresentation, zoomAll);
        }

        public void SetViewport(object viewport)
        {
            Viewport = (IViewport)viewport;
        }

        public void ZoomAll()
        {
            if (Viewport != null)
            {
                if (Viewport.IsInitialized)
                {
                    _structureController.Value.ZoomAllWithView();
                }
                else
                {
                    // Each call made before the viewport loads adds one handler, and each handler
                    // later triggers one more zoom attempt.
                    Viewport.WhenLoadedInThread += new EventHandler(Viewport_WhenLoadedInThread);
                }
            }
        }

        private void Viewport_WhenLoadedInThread(object sender, EventArgs e)
        {
            // Detaching first keeps the handler from running again on later loads; if the viewport
            // still reports uninitialised, ZoomAll subscribes anew.
            Viewport.WhenLoadedInThread -= Viewport_WhenLoadedInThread;

            ZoomAll();
        }

        private void CopyPresentationSetup(State state, DrawingSetup setup)
        {
            setup.SceneAction = SceneAction.Init;
        }

        private void ApplicationPreferencesChanged(bool obj)
        {
            _structureController.Value.Repaint();

            if (Store !=  null)
            {
                Render(Store.GetState(), false);
            }
        }
    }
}
