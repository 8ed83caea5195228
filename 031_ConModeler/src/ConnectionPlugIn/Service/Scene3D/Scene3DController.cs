/*
 * Builds and switches the 3D scene of a connection model in one viewport. Each Draw*View method
 * turns a drawing setup into three lists of integer scene item codes (create, update, remove) and
 * hands them to one shared scene builder. Two presenters draw from one shared presentation data
 * model: a connection presenter for design views and a results presenter for analysis results, and
 * only one is shown at a time. The shared presentation setup is rewritten at the start of every
 * draw, lastUsedTransparency records the mode of the last full rebuild, and the clipping-box
 * palette is swapped in before a build and restored after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Services.Common.Setup;
using SyneLin.ConnectionPresenter;
using SyneLin.ConnectionPresenter.Connection;
using SyneLin.Geometry2D;
using SyneLin.Presentation.Scene3D;
using SyneLin.ResultsConnectionPresenter;
using AnalysisModel;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using GALVENO.Services.Common;
using SyneLin.Geometry3D;
using SyneLin.IdeaProject.Connections;
using GALVENO.Services.Presentation;
using System.Runtime.ConstrainedExecution;
using Point = System.Windows.Point;
using System.Diagnostics.CodeAnalysis;
using CI.DataModel.Logic;
using System.ServiceModel.Configuration;
using ConModeler.Presenter.StyleData;
using SyneLin.ConnectionPresenter.Service;
using PrideZa.Diagnostics;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// Owns the scene builder, both presenters, the clipping box service and the presentation setup
    /// for a single viewport. It must be constructed before any draw, can be rebound with
    /// ResetController, and releases the presenters in Dispose.
    /// </summary>
    public class Scene3DController : IDisposable
    {

        /// <summary>
        /// Every Draw*View method catches its exceptions and logs them here as warnings, so callers
        /// never see a failed draw as an exception.
        /// </summary>
        private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.service.scene3d.scene3dcontroller");
        /// <summary>
        /// Replaced by ResetController and set to null by Dispose; only DrawCheckView checks it for
        /// null before drawing.
        /// </summary>
        private IViewport myViewport = null;
     

        /// <summary>
        /// Receives the create, update and remove code lists from every draw method;
        /// ResetController recreates it, and ClearScene empties its cache.
        /// </summary>
        private SceneModelBuilder<IConnectionDataRepository, ConSceneBuilderSetup> sceneBuilder;

        /// <summary>
        /// Created once by GetPresentationDataModel, which the constructor already calls, and
        /// shared by the scene builder and both presenters; ResetController keeps the same
        /// instance.
        /// </summary>
        IDataModel myPresentationDataModel;

        /// <summary>
        /// Shared by reference with both presenters and with the selection commands;
        /// SetPresentationSetup rewrites its drawing flags at the start of every draw except
        /// DrawCustomView.
        /// </summary>
        private IConnectionPresenterSetup myPresentationSetup = null;
        /// <summary>
        /// Created lazily by the ConModelPresenter property on first access, and disposed and
        /// nulled by ResetController and Dispose.
        /// </summary>
        private ConnectionModelPresenter3D myPresenter = null;

        /// <summary>
        /// Created only by GetResultsPresenter, and only once an analysis model and results data
        /// are both available, so every direct use checks it for null.
        /// </summary>
        private ResultsModelPresenter3D resPresenter = null;

        /// <summary>
        /// Records the transparency of the last full design rebuild or results regeneration;
        /// partial-update branches read it to decide whether code 9 is updated and whether
        /// SceneRegenerateResults must clear the scene first.
        /// </summary>
        eConnectionTransparency lastUsedTransparency = eConnectionTransparency.Opaque;

        /// <summary>
        /// SetPresentationSetup reads its edit-mode flag, so it has to exist before the first draw;
        /// the constructor and ResetController both create it for the current viewport.
        /// </summary>
        private ClippingBoxService myClippingBoxSrv;

        /// <summary>
        /// Set only after the cleanup in Dispose(bool) has run without an exception, so a failed
        /// cleanup lets a later Dispose call try again.
        /// </summary>
        bool disposed;

        /// <summary>
        /// Used by DrawCustomView: Design shows the connection presenter and hides the results
        /// presenter, and Results does the opposite.
        /// </summary>
        public enum SceneType
        {
            Design,
            Results
        }

        /// <summary>
        /// Only the presentation setup, scene builder and clipping box service are created here;
        /// both presenters are created later, on first use.
        /// </summary>
        public Scene3DController(IViewport viewport)
        {
            myViewport = viewport;           
            
            myPresentationSetup = new ConnectionPresenterSetup();
            Scene3DSetup pSetup = new Scene3DSetup();
            // Reads whether 1D textures are used; SetDisplayTypeMode later uses this flag to
            // choose between the Texture and Texture3D display modes.
            myPresentationSetup.UseTexture1D = pSetup.Use1DTextures;

            // setup
            myPresentationSetup.PaletteSetting = new PaletteSettingData();

            // Getting the data model here creates myPresentationDataModel as a side effect, which
            // ClearScene needs because it reads that field without a null check.
            sceneBuilder = ConSceneBuilderFactory.CreateConnectionSceneBuilder(GetPresentationDataModel(viewport));

            myClippingBoxSrv = new ClippingBoxService(viewport);
        }

        /// <summary>
        /// Rebinds the controller to another viewport while keeping the presentation setup and the
        /// presentation data model.
        /// </summary>
        public void ResetController(IViewport viewport)
        {
            // Runs first, while the old presenters and viewport are still attached, so their
            // content is removed before the presenters are disposed.
            ClearScene();

            if (myPresenter != null)
            {
                myPresenter.Dispose();
                myPresenter = null;
            }

            if (resPresenter != null)
            {
                resPresenter.Dispose();
                resPresenter = null;
            }

            myViewport = viewport;
            

            // The new builder gets the same data model instance, because GetPresentationDataModel
            // only creates one when the field is still null.
            sceneBuilder = ConSceneBuilderFactory.CreateConnectionSceneBuilder(GetPresentationDataModel(viewport));

            // With Opaque as the last mode, the next SceneRegenerateResults clears the scene
            // before it builds results.
            lastUsedTransparency = eConnectionTransparency.Opaque;

            // The old service is replaced rather than rebound, so clipping-box state held by it
            // does not carry over to the new viewport.
            myClippingBoxSrv = new ClippingBoxService(viewport);
        }
             

        /// <summary>
        /// Returns the live object, so caller changes apply to later draws, but
        /// SetPresentationSetup overwrites most drawing flags at the start of each draw.
        /// </summary>
        public IConnectionPresenterSetup PresentationSetup
        {
            get { return myPresentationSetup; }
        }

        public IClippingBoxService ClippingBoxService
        { 
            get { return myClippingBoxSrv; }
        }

        /// <summary>
        /// Hide result scene.
        /// </summary>
        public void HideResultScene()
        {
            // The results presenter may never have been created, in which case only the connection
            // scene is shown.
            if (resPresenter != null)
            {
                resPresenter.ShowScene(false);
            }

            // Accessing ConModelPresenter creates the connection presenter if needed, so this
            // always leaves a visible design scene.
            ConModelPresenter.ShowScene(true);
        }

        /// <summary>
        /// Draws the plain geometry scene. Selection actions (UpdateSelEntity, SelectedFrames,
        /// SelectedResult) refresh only some codes, and any other action clears and rebuilds.
        /// Example: default action, Results transparency, deformed model, DisplayLoad false: create
        /// is 10, 9, 33, 6, 20, 8, 7, 18, 34 and remove is 14, 11, 33, with 16 left out.
        /// </summary>
        public void DrawGeometryView(IConnectionDataRepository source,  ConnectionDrawingSetup drawSetup, bool zoomAll, bool report, AdditionalPresentationData addData)
        {
            // A missing drawing setup returns without changing the scene or the presentation
            // setup.
            if (drawSetup == null)
            {
                return;
            }
            try
            {
                // Flags are written to the current palette before the clipping-box swap, so the
                // backup taken by the swap holds them and the restore brings them back.
                SetPresentationSetup(drawSetup, report);

                // The same condition guards RestorePresentationSetup after the build, so each
                // palette swap is paired with a restore unless an exception skips it.
                if (drawSetup.IsClippingBox && drawSetup.ActualClippingBoxId > 0)
                {
                    SetPresentationSetupForClippingBox(source, drawSetup);
                }

                this.myViewport.DisplayTypeMode = DisplayTypeMode.Texture;
                this.myViewport.AutoHideLabes = true;

                // The geometry view always leaves the last mode as Opaque, so a later results
                // regeneration will clear the scene first.
                lastUsedTransparency = eConnectionTransparency.Opaque;

                //switch scene - only data model
                if (resPresenter != null)
                {
                    resPresenter.ShowScene(false);
                }
                ConModelPresenter.ShowScene(true);

                List<int> create = new List<int>();
                List<int> update = new List<int>();
                List<int> remove = new List<int>();

                create.Add(10); //Load
                create.Add(9); // Member beam line
                // Codes 14, 11 and 33 are removed on every call, and 33 is also created, so it is
                // listed in both remove and create each time.
                remove.Add(14);
                remove.Add(11);
                remove.Add(33);
                create.Add(33);                
                
                // Code 13 is removed and created only when loads are shown and the drawing is not
                // for a report.
                if (drawSetup.DisplayLoad && !report)
                {
                    remove.Add(13);
                    create.Add(13);
                }

                // SelectedResult recreates 20 and 8 and creates 7 even in wireframe, while the
                // selection actions update 6, 20 and 8 and refresh 7 only outside wireframe.
                switch (drawSetup.SceneAction)
                {
                    case eSceneAction.UpdateSelEntity:
                    case eSceneAction.SelectedFrames:
                        update.Add(6);
                        update.Add(20);
                        update.Add(8);
                        if (drawSetup.Transparency != eConnectionTransparency.Wireframe)
                        {
                            remove.Add(7);
                            create.Add(7);
                        }

                        break;
                    case eSceneAction.SelectedResult:
                        remove.Add(20);
                        remove.Add(8);

                        create.Add(20);
                        create.Add(8);
                        create.Add(7);

                        break;
                    default:
                        // The default branch clears the presentation data model, both presenters
                        // and the builder cache, so everything in create is built from scratch.
                        ClearScene();

                        create.Add(6);
                        create.Add(20);
                        create.Add(8);
                        if (drawSetup.Transparency != eConnectionTransparency.Wireframe)
                        {
                            create.Add(7);
                            create.Add(18);
                            // Code 16 is left out only when results transparency is combined with
                            // a deformed analysis model.
                            if (drawSetup.Transparency != eConnectionTransparency.Results || !drawSetup.AnalysisModelDeformed)
                            {
                                create.Add(16);
                            }
                        }
                        create.Add(34);
                        break;
                }

                
                // Selection
                SetSelection(source, drawSetup, addData);


                // BUILD
                ConSceneBuilderSetup setup = new ConSceneBuilderSetup()
                {
                    DrawSetup = drawSetup,
                    ConnectionPresentSetup = myPresentationSetup
                };

                // SetSelection runs before this call, so any selection state it sets is already in
                // place when the scene is built.
                sceneBuilder.BuildScene(source, create, update, remove, setup);

                IDataModel presentationModel = GetPresentationDataModel(myViewport);
                // The clipping box view model is looked up in the data model after the build, so
                // the content of this build is searched; when clipping is off, null is passed, and
                // edit mode is requested only for the EditClippingBox action.
                myClippingBoxSrv.SetClippingBox(setup.ConnectionPresentSetup.PaletteSetting, setup.DrawSetup.IsClippingBox ? presentationModel.DataCollection.OfType<IModelItem>().OfType<ClippingBoxVM>().FirstOrDefault() : null,
                    drawSetup.SceneAction == eSceneAction.EditClippingBox);

                // Zooming is skipped until the viewport control has a window handle, even if
                // zoomAll is requested.
                if (zoomAll && (myViewport as System.Windows.Forms.Control).IsHandleCreated)
                {
                    this.myViewport.ZoomFit();
                    this.myViewport.Invalidate();
                }

                if (drawSetup.IsClippingBox && drawSetup.ActualClippingBoxId > 0)
                {
                    RestorePresentationSetup();
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere above leaves the scene as far as it got and is only logged.
                ideaLogger.LogWarning("DrawGeometryView error occured", ex);
            }
        }

        /// <summary>
        /// Draws loads.
        /// </summary>
        /// <param name="source">Source for drawing.</param>      
        /// <param name="drawSetup">Drawing setup</param>
        /// <param name="zoomAll">A flag indicating a zoom over whole scene has to be performed.</param>
        public void DrawLoadsView(IConnectionDataRepository source,  ConnectionDrawingSetup drawSetup, bool zoomAll, AdditionalPresentationData addData)
        {
            // A missing drawing setup returns without changing the scene.
            if (drawSetup == null)
            {
                return;
            }
            try
            {
                SetPresentationSetup(drawSetup, false);

                if (drawSetup.IsClippingBox && drawSetup.ActualClippingBoxId > 0)
                {
                    SetPresentationSetupForClippingBox(source, drawSetup);
                }

                // Unlike DrawGeometryView, this always clears the scene, so the action in the
                // setup never limits what is rebuilt.
                ClearScene();

                this.myViewport.DisplayTypeMode = DisplayTypeMode.Texture;
                this.myViewport.AutoHideLabes = true;

                lastUsedTransparency = eConnectionTransparency.Opaque;

                //switch scene - only data model
                if (resPresenter != null)
                {
                    resPresenter.ShowScene(false);
                }
                ConModelPresenter.ShowScene(true);

                List<int> create = new List<int>();
                List<int> update = new List<int>();
                List<int> remove = new List<int>();

                // Code 10 depends only on DisplayLoad, but code 14 also needs the DesignConnection
                // view type and wireframe; with all three, create is 10, 14, 6, 20, 8, 9, 33, 34
                // and remove is 33.
                if (drawSetup.DisplayLoad)
                {
                    create.Add(10);
                }

                if (drawSetup.DisplayLoad && drawSetup.ActualViewType == TaskIdent.DesignConnection && drawSetup.Transparency == eConnectionTransparency.Wireframe)
                {
                    // Load
                    create.Add(14);
                }

                // Others
                create.Add(6);
                create.Add(20);
                create.Add(8);
                create.Add(9);

                // Code 33 goes into both remove and create on every call, as in the geometry view.
                remove.Add(33);
                create.Add(33);
                create.Add(34);

                // Outside wireframe, codes 7 and 18 are added, and 16 is added unless results
                // transparency is combined with a deformed analysis model.
                if (drawSetup.Transparency != eConnectionTransparency.Wireframe)
                {
                    create.Add(7);
                    create.Add(18);
                    if (drawSetup.Transparency != eConnectionTransparency.Results || !drawSetup.AnalysisModelDeformed)
                    {
                        create.Add(16);
                    }
                }


                // Selection
                SetSelection(source, drawSetup, addData);

                // BUILD               

                ConSceneBuilderSetup setup = new ConSceneBuilderSetup()
                {
                    DrawSetup = drawSetup,
                    ConnectionPresentSetup = myPresentationSetup
                };

                // The only build in this method; the clipping box is set up after it and the
                // palette restored last.
                sceneBuilder.BuildScene(source, create, update, remove, setup);

                IDataModel presentationModel = GetPresentationDataModel(myViewport);
                // The clipping box view model is looked up after the build; edit mode is requested
                // only for the EditClippingBox action.
                myClippingBoxSrv.SetClippingBox(myPresentationSetup.PaletteSetting, setup.DrawSetup.IsClippingBox ? presentationModel.DataCollection.OfType<IModelItem>().OfType<ClippingBoxVM>().FirstOrDefault() : null,
                   drawSetup.SceneAction == eSceneAction.EditClippingBox);
                // Zooming is skipped until the viewport control has a window handle.
                if (zoomAll && (myViewport as System.Windows.Forms.Control).IsHandleCreated)
                {
                    this.myViewport.ZoomFit();
                    this.myViewport.Invalidate();
                }
                // Restores the palette swapped in before the build, under the same condition that
                // guarded the swap.
                if (drawSetup.IsClippingBox && drawSetup.ActualClippingBoxId > 0)
                {
                    RestorePresentationSetup();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the partly built scene is left as is.
                ideaLogger.LogWarning("DrawLoadsView error occured", ex);
            }
        }

        /// <summary>
        /// Draws design view.
        /// </summary>
        /// <param name="source">Source for drawing.</param>      
        /// <param name="drawSetup">Drawing setup</param>
        /// <param name="zoomAll">A flag indicating a zoom over whole scene has to be performed.</param>
        public void DrawDesignView(IConnectionDataRepository source,  ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup, IConnectionSetup connectionAnalysisSetup, bool zoomAll, AdditionalPresentationData addData)
        {
            // A missing drawing setup returns without changing the scene.
            if (drawSetup == null)
            {
                return;
            }
            try
            {
                SetPresentationSetup(drawSetup, false);

                // The clipping-box palette is used only when neither results transparency nor the
                // solution presentation is selected; the restore after the build checks the same
                // expression.
                if ((drawSetup.Transparency != eConnectionTransparency.Results) && (drawSetup.SelectedPresentation != eSelectedPresentation.Solution)  && drawSetup.IsClippingBox && drawSetup.ActualClippingBoxId > 0)
                {
                    SetPresentationSetupForClippingBox(source, drawSetup);
                }

                // Chooses the viewport display mode from the transparency and the selected
                // presentation before any scene is switched.
                SetDisplayTypeMode(drawSetup);

                // Unlike the geometry and loads views, the build setup also carries the check and
                // connection analysis setups.
                ConSceneBuilderSetup setup = new ConSceneBuilderSetup()
                {
                    CheckSetup = checkSetup,
                    ConnectionAnalysisSetup = connectionAnalysisSetup,
                    DrawSetup = drawSetup,
                    ConnectionPresentSetup = myPresentationSetup
                };

                // Switch scene     
                List<int> create = new List<int>();
                List<int> update = new List<int>();
                List<int> remove = new List<int>();

                // The solution presentation in results mode clears everything and shows the
                // results presenter with only codes 25, 6 and 20; no selection is applied in this
                // branch.
                if ((drawSetup.Transparency == eConnectionTransparency.Results) && (drawSetup.SelectedPresentation == eSelectedPresentation.Solution))
                {
                    ClearScene();

                    // The local shares the field's name; GetResultsPresenter stores a newly
                    // created presenter in the field as well, so later calls find it.
                    ResultsModelPresenter3D resPresenter = GetResultsPresenter(source.AnalysisModel, source.ResultsData);
                    if(resPresenter != null)
                    {
                        resPresenter.ShowScene(true);
                    }
                    ConModelPresenter.ShowScene(false);

                    myViewport.DisplayTypeMode = DisplayTypeMode.Texture;

                    // Preview image of used models
                    create.Add(25);
                    // These codes are created on the results presenter's scene after a full clear,
                    // so nothing needs removing.
                    create.Add(6);
                    create.Add(20);                   

                }
                else
                {
                    //switch scene
                    if (drawSetup.Transparency == eConnectionTransparency.Results)
                    {
                        // Results mode without the solution presentation: the results presenter is
                        // shown and the action selects a partial update or a full regeneration.
                        ResultsModelPresenter3D resPresenter = GetResultsPresenter(source.AnalysisModel, source.ResultsData);
                        if (resPresenter != null)
                        {
                            resPresenter.ShowScene(true);
                        }
                        ConModelPresenter.ShowScene(false);

                        switch (drawSetup.SceneAction)
                        {
                            // Code 13 is always removed here, and code 10 is created only when
                            // loads are shown and removed otherwise.
                            case eSceneAction.UpdateSelEntity:
                                if (drawSetup.DisplayLoad)
                                {
                                    create.Add(10);
                                    remove.Add(13);
                                }
                                else
                                {
                                    remove.Add(10);
                                    remove.Add(13);
                                }
                                 
                                

                                // In this branch the transparency is Results, so only the test on
                                // lastUsedTransparency can pass and add code 9.
                                if (drawSetup.Transparency == eConnectionTransparency.Opaque ||
                                    drawSetup.Transparency == eConnectionTransparency.Rendered ||
                                    lastUsedTransparency == eConnectionTransparency.Wireframe)
                                {
                                    update.Add(9);
                                }

                                break;
                            // Only code 15 changes, created or removed according to the
                            // bolt-forces flag.
                            case eSceneAction.UpdateBoltsForces:
                                if (drawSetup.BoltForces)
                                {
                                    create.Add(15);
                                }
                                else
                                {
                                    remove.Add(15);
                                }

                                break;
                            case eSceneAction.DeflectionIncrease:
                                // The new deformation increase is written into the global results
                                // settings before codes 22, 8 and 9 are updated, so the update
                                // reads the new value.
                                source.ResultsData.ResultsSettings.ResultsSettingsGlobal.DeformationIncrease = drawSetup.DeformationIncrease;

                                update.Add(22);
                                update.Add(8);
                                update.Add(9);

                                if (drawSetup.DrawBeamLCS)
                                {
                                    create.Add(6);
                                    create.Add(20);
                                }

                                // Within this branch the transparency test is always true, so the
                                // AnalysisModelDeformed flag alone decides between removing and
                                // updating code 16.
                                if (drawSetup.Transparency == eConnectionTransparency.Results && drawSetup.AnalysisModelDeformed)
                                {
                                    remove.Add(16);
                                }
                                else
                                {
                                    update.Add(16);
                                }

                                break;
                            // Code 6 and 20 are updated only when loads or member labels are
                            // shown, because only then do they change with the selected frames.
                            case eSceneAction.SelectedFrames:
                                if (drawSetup.Transparency == eConnectionTransparency.Opaque ||
                                    drawSetup.Transparency == eConnectionTransparency.Rendered ||
                                    lastUsedTransparency == eConnectionTransparency.Wireframe)
                                {
                                    update.Add(9);
                                }

                                if (drawSetup.DisplayLoad || drawSetup.DisplayMemberLabel)
                                {
                                    update.Add(6);
                                    update.Add(20);
                                }

                                break;
                            default:
                                // Full regeneration: the scene is cleared and the calculation case
                                // data set before SceneRegenerateResults loads the results.
                                ClearScene();
                                source.SetCalcCaseData(drawSetup);
                                

                                if (drawSetup.DisplayLoad)
                                {
                                    remove.Add(10);
                                    remove.Add(13);
                                }

                                // Adds 22, 23 and 24 to create, but only when a results presenter
                                // can be created; otherwise the lists stay as they are.
                                SceneRegenerateResults(source, drawSetup,checkSetup, create, update, remove);

                                // This first build handles the regeneration, and the lists are
                                // then emptied so the final build at the end of the method only
                                // creates code 15 when bolt forces are on.
                                sceneBuilder.BuildScene(source, create, update, remove, setup);
                                create.Clear();
                                update.Clear();
                                remove.Clear();

                                if (drawSetup.BoltForces)
                                {
                                    create.Add(15);
                                }

                                break;
                        }
                    }
                    else
                    {
                        // Design mode: the connection presenter is shown, and codes 33 are removed
                        // and created on every design draw.
                        if (resPresenter != null)
                        {
                            resPresenter.ShowScene(false);
                        }
                        ConModelPresenter.ShowScene(true);

                        remove.Add(33);
                        create.Add(33);

                        switch (drawSetup.SceneAction)
                        {
                            // For selected frames or results, codes 12, 11, 17, 20 and 8 are
                            // created while 6 and 7 are only updated and 14 is removed.
                            case eSceneAction.SelectedFrames:
                            case eSceneAction.SelectedResult:
                                create.Add(12);
                                create.Add(11);
                                create.Add(17);

                                update.Add(6);
                                create.Add(20);
                                create.Add(8);

                                update.Add(7);
                                remove.Add(14);

                                if (drawSetup.DisplayLoad)
                                {
                                    create.Add(10);
                                    remove.Add(13);
                                }
                                else
                                {
                                    remove.Add(10);
                                    remove.Add(13);
                                }
                                

                                // Code 9 is updated for Opaque or Rendered drawing, or when the
                                // last full rebuild was wireframe.
                                if (drawSetup.Transparency == eConnectionTransparency.Opaque ||
                                    drawSetup.Transparency == eConnectionTransparency.Rendered ||
                                    lastUsedTransparency == eConnectionTransparency.Wireframe)
                                {
                                    update.Add(9);
                                }
                                create.Add(34);

                                break;
                            // A selection change updates codes 9, 6 and 20 without rebuilding
                            // geometry; code 10 follows the loads flag and 13 is removed only when
                            // loads are shown.
                            case eSceneAction.UpdateSelEntity:
                                if (drawSetup.DisplayLoad)
                                {
                                    create.Add(10);
                                    remove.Add(13);
                                }
                                else
                                {
                                    remove.Add(10);
                                    remove.Add(13);
                                }

                                update.Add(9);
                                update.Add(6);
                                update.Add(20);

                                break;
                            default:
                                //remove all
                                ClearScene();
                                // Stores the mode of this full design rebuild, which later partial
                                // updates and SceneRegenerateResults read.
                                lastUsedTransparency = drawSetup.Transparency;

                                if (drawSetup.DisplayLoad)
                                {
                                    create.Add(10);
                                    remove.Add(13);
                                }

                                create.Add(12);
                                create.Add(6);
                                create.Add(20);
                                create.Add(8);
                                create.Add(9);
                                // Outside wireframe, codes 7, 18 and 16 are always added here,
                                // unlike the geometry view, which can leave out 16.
                                if (drawSetup.Transparency != eConnectionTransparency.Wireframe)
                                {
                                    create.Add(7);
                                    create.Add(18);
                                    create.Add(16);
                                }

                                create.Add(11);
                                create.Add(17);
                                create.Add(34);

                                break;
                        }

                        // Selection
                        SetSelection(source, drawSetup, addData);
                    }
                }

                // Final build for every branch; in the two regeneration defaults it only handles
                // what was added after the lists were cleared.
                sceneBuilder.BuildScene(source, create, update, remove, setup);

                IDataModel presentationModel = GetPresentationDataModel(myViewport);
                // The clipping box view model is looked up after the build; edit mode is requested
                // only for the EditClippingBox action.
                myClippingBoxSrv.SetClippingBox(myPresentationSetup.PaletteSetting, setup.DrawSetup.IsClippingBox ? presentationModel.DataCollection.OfType<IModelItem>().OfType<ClippingBoxVM>().FirstOrDefault() : null,
                        drawSetup.SceneAction == eSceneAction.EditClippingBox);

                // Zooming is skipped until the viewport control has a window handle.
                if (zoomAll && (myViewport as System.Windows.Forms.Control).IsHandleCreated)
                {
                    this.myViewport.ZoomFit();
                    this.myViewport.Invalidate();
                }

                // Same condition as the swap before the build, so the default palette comes back
                // only when it was replaced.
                if ((drawSetup.Transparency != eConnectionTransparency.Results) && (drawSetup.SelectedPresentation != eSelectedPresentation.Solution)  && drawSetup.IsClippingBox && drawSetup.ActualClippingBoxId > 0)
                {
                    RestorePresentationSetup();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the scene is left as far as the draw got.
                ideaLogger.LogWarning("DrawDesignView error occured", ex);
            }
        }

        /// <summary>
        /// Draws check view.
        /// </summary>
        /// <param name="source">Source for drawing.</param>      
        /// <param name="drawSetup">Drawing setup</param>
        /// <param name="zoomAll">A flag indicating a zoom over whole scene has to be performed.</param>
        public void DrawCheckView(IConnectionDataRepository source, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup, IConnectionSetup connectionAnalysisSetup, bool zoomAll, bool report)
        {
            // Besides the drawing setup, this view also requires a viewport and a palette, and
            // returns silently if any of them is missing.
            if (this.myViewport == null || drawSetup == null || myPresentationSetup.PaletteSetting == null)
            {
                return;
            }

            try
            {
                // The report flag is passed on so the presentation setup knows the scene is drawn
                // for a report.
                SetPresentationSetup(drawSetup, report);

                if (drawSetup.IsClippingBox && drawSetup.ActualClippingBoxId > 0)
                {
                    SetPresentationSetupForClippingBox(source, drawSetup);
                }

                List<int> createSelection = new List<int>();
                List<int> updateSelection = new List<int>();
                List<int> removeSelection = new List<int>();

                ConSceneBuilderSetup setup = new ConSceneBuilderSetup()
                {
                    CheckSetup = checkSetup,
                    ConnectionAnalysisSetup = connectionAnalysisSetup,
                    DrawSetup = drawSetup,
                    ConnectionPresentSetup = myPresentationSetup
                };

                // Runs after the build setup is made but before any presenter is switched.
                SetDisplayTypeMode(drawSetup);

                // Unlike DrawDesignView, the solution branch here also loads results, reads the
                // check results and applies the results selection, and it adds 15 for bolt forces
                // and 34.
                if ((drawSetup.Transparency == eConnectionTransparency.Results) && drawSetup.SelectedPresentation == eSelectedPresentation.Solution)
                {
                    

                    ClearScene();

                    ResultsModelPresenter3D resPresenter = GetResultsPresenter(source.AnalysisModel, source.ResultsData);
                    if (resPresenter != null)
                    {
                        resPresenter.ShowScene(true);
                    }
                    ConModelPresenter.ShowScene(false);

                    myViewport.DisplayTypeMode = DisplayTypeMode.Texture;

                    // Preview image of used models
                    createSelection.Add(25);
                    createSelection.Add(6);
                    createSelection.Add(20);

                    if(drawSetup.BoltForces)
                    {
                        createSelection.Add(15);
                    }

                    createSelection.Add(34);

                    // Order matters: the calculation case is set first, then results are loaded
                    // with the current mesh settings, then check results are read, and only then
                    // is the results selection applied.
                    source.SetCalcCaseData(drawSetup);
                    LoadResults(source, drawSetup, checkSetup);
                    source.GetCheckResultsData(checkSetup);

                    SetSelectionForResult(source, drawSetup, checkSetup, GetPresentationDataModel(myViewport));
                }
                else
                {                  

                    //switch scene
                    if (drawSetup.Transparency == eConnectionTransparency.Results)
                    {
                        // Results mode without the solution presentation; the action decides
                        // between a partial update and a full regeneration.
                        ResultsModelPresenter3D resPresenter = GetResultsPresenter(source.AnalysisModel, source.ResultsData);
                        if (resPresenter != null)
                        {
                            resPresenter.ShowScene(true);
                        }
                        ConModelPresenter.ShowScene(false);

                        switch (drawSetup.SceneAction)
                        {
                            // Only code 10 follows the loads flag here; code 13 is not touched in
                            // the check view.
                            case eSceneAction.UpdateSelEntity:

                                if (drawSetup.DisplayLoad)
                                {
                                    createSelection.Add(10);
                                }
                                else
                                {
                                    removeSelection.Add(10);
                                }

 
                                // The transparency is Results in this branch, so only a wireframe
                                // last mode adds code 9.
                                if (drawSetup.Transparency == eConnectionTransparency.Opaque ||
                                    drawSetup.Transparency == eConnectionTransparency.Rendered ||
                                    lastUsedTransparency == eConnectionTransparency.Wireframe)
                                {
                                    updateSelection.Add(9);
                                }

                                break;
                            // Only code 15 changes, according to the bolt-forces flag.
                            case eSceneAction.UpdateBoltsForces:
                                if (drawSetup.BoltForces)
                                {
                                    createSelection.Add(15);
                                }
                                else
                                {
                                    removeSelection.Add(15);
                                }


                                break;
                            case eSceneAction.DeflectionIncrease:
                                // Hides the design scene, stores the new deformation increase in
                                // the results settings, then regenerates, which may clear the
                                // scene when the last mode was a design mode.
                                if (drawSetup.Transparency == eConnectionTransparency.Results)
                                {
                                    ConModelPresenter.ShowScene(false);

                                    source.ResultsData.ResultsSettings.ResultsSettingsGlobal.DeformationIncrease =
                                        drawSetup.DeformationIncrease;

                                    SceneRegenerateResults(source, drawSetup, checkSetup, createSelection, updateSelection, removeSelection);
                                }
                            
                                break;
                            case eSceneAction.SelectedFrames:
                                // Unlike the update branch, code 10 is updated rather than created
                                // when loads are shown.
                                if (drawSetup.DisplayLoad)
                                {
                                    updateSelection.Add(10);
                                }
                                else
                                {
                                    removeSelection.Add(10);
                                }


                                if (drawSetup.Transparency == eConnectionTransparency.Opaque ||
                                    drawSetup.Transparency == eConnectionTransparency.Rendered ||
                                    lastUsedTransparency == eConnectionTransparency.Wireframe)
                                {
                                    updateSelection.Add(9);
                                }

                                if (drawSetup.DisplayLoad || drawSetup.DisplayMemberLabel)
                                {
                                    updateSelection.Add(6);
                                    updateSelection.Add(20);
                                }

                                break;
                            case eSceneAction.SelectedResult:

                                // For buckling FEM results the scene is always regenerated, and
                                // its codes are left for the final build.
                                if (BucklingPresentation(source, checkSetup))
                                {
                                    SceneRegenerateResults(source, drawSetup, checkSetup, createSelection, updateSelection, removeSelection);
                                    break;
                                }

                                // When the last rebuild already showed results, only the selection
                                // is refreshed in place and no geometry codes are rebuilt apart
                                // from 6 and 20.
                                if (lastUsedTransparency == eConnectionTransparency.Results)
                                {
                                    UpdateSelectionForResult(source, drawSetup, checkSetup);

                                    if (drawSetup.DisplayLoad || drawSetup.DisplayMemberLabel)
                                    {
                                        updateSelection.Add(6);
                                        updateSelection.Add(20);
                                    }
                                }
                                else
                                {
                                    //remove all
                                    source.SetCalcCaseData(drawSetup);

                                    // Code 15 is removed before regenerating; after the
                                    // intermediate build the lists are emptied and 15 is
                                    // re-created by the final build when bolt forces are on.
                                    removeSelection.Add(15);
                                    // remove also memebrs labels
                                    if (drawSetup.DisplayLoad)
                                    {
                                        createSelection.Add(10);
                                    }
                                    else
                                    {
                                        removeSelection.Add(10);
                                    }

                                    SceneRegenerateResults(source, drawSetup, checkSetup, createSelection, updateSelection, removeSelection);
                                    sceneBuilder.BuildScene(source, createSelection, updateSelection, removeSelection, setup);
                                    createSelection.Clear();
                                    updateSelection.Clear();
                                    removeSelection.Clear();
                                    if (drawSetup.BoltForces)
                                    {
                                        createSelection.Add(15);
                                    }
                                }

                                break;
                            // Any other action regenerates the results scene; codes 15 and 25 are
                            // removed and code 10 follows the loads flag.
                            default:

                                //remove all
                                source.SetCalcCaseData(drawSetup);
                                // remove also memebrs labels
                                removeSelection.Add(15);
                                removeSelection.Add(25);
                                if (drawSetup.DisplayLoad)
                                {
                                    createSelection.Add(10);
                                }
                                else
                                {
                                    removeSelection.Add(10);
                                }

                                // back to normal - clear data
                                SceneRegenerateResults(source, drawSetup, checkSetup, createSelection, updateSelection, removeSelection);
                                // Intermediate build; the lists are emptied afterwards so the
                                // final build only re-creates code 15 when bolt forces are on.
                                sceneBuilder.BuildScene(source, createSelection, updateSelection, removeSelection, setup);
                                createSelection.Clear();
                                updateSelection.Clear();
                                removeSelection.Clear();

                                if (drawSetup.BoltForces)
                                {
                                    createSelection.Add(15);
                                }

                                break;
                        }
                    }
                    else
                    {
                        // back to normal - clear data
                        ResultsModelPresenter3D resPresenter = GetResultsPresenter(source.AnalysisModel, source.ResultsData);
                        // Getting the presenter here can create it even though it is then hidden,
                        // as long as an analysis model and results data exist.
                        if (resPresenter != null)
                        {
                            resPresenter.ShowScene(false);
                        }
                        ConModelPresenter.ShowScene(true);

                        // Codes 33 are removed and created on every design-mode check draw.
                        removeSelection.Add(33);
                        createSelection.Add(33);

                        // A selection change keeps the geometry: code 10 is removed, and 9, 6 and
                        // 20 are updated only under their conditions.
                        if (drawSetup.SceneAction == eSceneAction.UpdateSelEntity)
                        {
                            removeSelection.Add(10);
                            if (drawSetup.Transparency == eConnectionTransparency.Opaque ||
                                drawSetup.Transparency == eConnectionTransparency.Rendered ||
                                lastUsedTransparency == eConnectionTransparency.Wireframe)
                            {
                                updateSelection.Add(9);
                            }

                            if (drawSetup.DisplayLoad ||
                                drawSetup.DisplayMemberLabel)
                            {
                                updateSelection.Add(6);
                                updateSelection.Add(20);
                            }
                        }
                        else
                        {
                            // Any other action records the new mode and clears the scene before
                            // the full rebuild below.
                            lastUsedTransparency = drawSetup.Transparency;
                            ClearScene();

                            removeSelection.Add(10);

                            createSelection.Add(12);

                            // Wireframe creates codes 6, 20, 8 and 9 only; otherwise 7, 18 and 34
                            // are added, and 16 is left out for a deformed model under results
                            // transparency.
                            if (drawSetup.Transparency == eConnectionTransparency.Wireframe)
                            {
                                createSelection.Add(6);
                                createSelection.Add(20);
                                createSelection.Add(8);
                                createSelection.Add(9);
                            }
                            else
                            {
                                createSelection.Add(6);
                                createSelection.Add(20);
                                createSelection.Add(7);
                                createSelection.Add(8);
                                createSelection.Add(18);
                                if (drawSetup.Transparency != eConnectionTransparency.Results || !drawSetup.AnalysisModelDeformed)
                                {
                                    createSelection.Add(16);
                                }

                                createSelection.Add(9);
                                createSelection.Add(34);
                            }

                            // Passes no additional presentation data, unlike the design and
                            // geometry views.
                            SetSelection(source, drawSetup, null);
                        }
                    }
                }

                // Final build for every branch of the check view.
                sceneBuilder.BuildScene(source, createSelection, updateSelection, removeSelection, setup);

                IDataModel presentationModel = GetPresentationDataModel(myViewport);
                // The clipping box view model is looked up after the build; edit mode is requested
                // only for the EditClippingBox action.
                myClippingBoxSrv.SetClippingBox(myPresentationSetup.PaletteSetting, setup.DrawSetup.IsClippingBox ? presentationModel.DataCollection.OfType<IModelItem>().OfType<ClippingBoxVM>().FirstOrDefault() : null,
                        drawSetup.SceneAction == eSceneAction.EditClippingBox);

                // Here the palette is restored before zooming, whereas the other views restore it
                // after zooming.
                if (drawSetup.IsClippingBox && drawSetup.ActualClippingBoxId > 0)
                {
                    RestorePresentationSetup();
                }

                if (zoomAll && (myViewport as System.Windows.Forms.Control).IsHandleCreated)
                {
                    this.myViewport.ZoomFit();
                    this.myViewport.Invalidate();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the scene is left as far as the draw got.
                ideaLogger.LogWarning("DrawCheckView error occured", ex);
            }
        }

        /// <summary>
        /// Applies caller-built code lists without rewriting the presentation setup, swapping the
        /// palette or handling the clipping box, and it zooms without checking the window handle;
        /// unlike the Draw*View methods, exceptions are not caught.
        /// </summary>
        public void DrawCustomView(IConnectionDataRepository source,SceneType sceneTypeSwitch, IList<int> add, IList<int> update, IList<int> remove, ConSceneBuilderSetup setup, bool zoomAll)
        {
            //change presentation
            if (sceneTypeSwitch == SceneType.Design)
            {
                if (resPresenter != null)
                {
                    resPresenter.ShowScene(false);
                }
                ConModelPresenter.ShowScene(true);
            }
            else
            {
                ResultsModelPresenter3D resPresenter = GetResultsPresenter(source.AnalysisModel, source.ResultsData);
                if (resPresenter != null)
                {
                    resPresenter.ShowScene(true);
                }
                ConModelPresenter.ShowScene(false);
            }

            // The code lists and the build setup are passed through unchanged, so the caller
            // decides every create, update and remove.
            sceneBuilder.BuildScene(source, add, update, remove,setup);

            if (zoomAll)
            {
                this.myViewport.ZoomFit();
                this.myViewport.Invalidate();
            }
        }

        public void ClearScene()
        {
            // The data model and viewport are emptied only when the model has items; the
            // presenters and the builder cache are cleared in every case.
            if (myPresentationDataModel.DataCollection.Any())
            {
                // Elements are removed and listeners notified before the collection itself is
                // emptied and the viewport cleared.
                myPresentationDataModel.RemoveDataElements(myPresentationDataModel.DataCollection);
                myPresentationDataModel.Notify();
                myPresentationDataModel.DataCollection.Clear();
                myViewport.Clear();
            }

            // presenters
            bool visible = ConModelPresenter.GetPresenterManager().GetScene().Visible;
            // Visibility is read just before clearing and applied again after it, so clearing
            // never changes which scene is shown.
            ConModelPresenter.ClearScene();
            ConModelPresenter.ShowScene(visible);

            // The results presenter is cleared only if it exists, in the same way as the
            // connection presenter.
            if (resPresenter != null)
            {
                visible = resPresenter.GetPresenterManager().GetScene().Visible;
                resPresenter.ClearScene();
                resPresenter.ShowScene(visible);
            }

            // The builder cache is emptied along with the scene, so the next build recreates its
            // items.
            sceneBuilder.ClearCache();
        }

        /// <summary>
        /// Creates the connection presenter on first access with the shared data model, the current
        /// viewport and the presentation setup.
        /// </summary>
        private ConnectionModelPresenter3D ConModelPresenter
        {
            get
            {
                if (myPresenter == null)
                {
                    myPresenter = new ConnectionModelPresenter3D(GetPresentationDataModel(myViewport),
                        myViewport, myPresentationSetup);
                }

                return myPresenter;
            }
        }

        /// <summary>
        /// Returns null until an analysis model, results data and presentation setup are all
        /// available; once created, the presenter is reused and later arguments are ignored.
        /// </summary>
        private ResultsModelPresenter3D GetResultsPresenter(AnalysisModel.IAnalysisModel analysisModel, IResultsData resultData)
        {
            if (resPresenter == null && analysisModel != null && resultData != null && myPresentationSetup != null)
            {
                resPresenter = new ResultsModelPresenter3D(GetPresentationDataModel(myViewport), myViewport, analysisModel, resultData, myPresentationSetup);
            }

            return resPresenter;
        }

        /// <summary>
        /// Switches the scene to analysis results: clears it when the last mode was a design mode,
        /// shows the results presenter, loads results, adds the result codes to create and applies
        /// the results selection.
        /// </summary>
        private void SceneRegenerateResults(IConnectionDataRepository source, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup,
            IList<int> create, IList<int> update, IList<int> remove)
        {
            // Coming from Opaque, Rendered or Wireframe means design content is still present, so
            // it is cleared; when the last mode was Results, it is kept.
            if ((lastUsedTransparency == eConnectionTransparency.Opaque) ||
                (lastUsedTransparency == eConnectionTransparency.Rendered) ||
                (lastUsedTransparency == eConnectionTransparency.Wireframe))
            {
                // restore scene
                ClearScene();
            }

            // The deformation flag and the last mode are stored even when no results presenter can
            // be made.
            myPresentationSetup.DeformedStructure = drawSetup.AnalysisModelDeformed;
            lastUsedTransparency = drawSetup.Transparency;

            ResultsModelPresenter3D resPresenter= GetResultsPresenter(source.AnalysisModel, source.ResultsData);
            // Without results data or an analysis model nothing is loaded and no codes are added,
            // so the caller's build only runs what it added itself.
            if(resPresenter == null)
            {
                return;
            }

            resPresenter.ShowScene(true);
            ConModelPresenter.ShowScene(false);


            // Loads results before the result codes are queued, so the builder works on freshly
            // loaded data.
            LoadResults(source, drawSetup, checkSetup);

                // Scene
                create.Add(22); // Plates mesh
                create.Add(23); // Welds mesh
                create.Add(24); // Bolts
                // The results selection is applied to the shared presentation data model after the
                // codes are queued but before the caller builds.
                SetSelectionForResult(source, drawSetup, checkSetup, GetPresentationDataModel(myViewport));
            
        }

        /// <summary>
        /// Copies the mesh-deformed, draw-mesh and deformation-increase settings into the global
        /// results settings, then asks the source to load the results with them.
        /// </summary>
        void LoadResults(IConnectionDataRepository source, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup)
        {
            source.ResultsData.ResultsSettings.ResultsSettingsGlobal.MeshDeformed = drawSetup.AnalysisModelDeformed;
            source.ResultsData.ResultsSettings.ResultsSettingsGlobal.DrawMesh = drawSetup.DrawMesh;
            source.ResultsData.ResultsSettings.ResultsSettingsGlobal.DeformationIncrease = drawSetup.DeformationIncrease;

            source.LoadResults(drawSetup, checkSetup);
        }

        /// <summary>
        /// Results mode without the solution presentation uses hidden-line colouring and Texture or
        /// Texture3D according to the 1D texture flag; every other case uses Texture.
        /// </summary>
        private void SetDisplayTypeMode(ConnectionDrawingSetup drawSetup)
        {
            if (drawSetup.Transparency == eConnectionTransparency.Results && drawSetup.SelectedPresentation != eSelectedPresentation.Solution)
            {
                myViewport.HiddenLinesEntityColor();
                //Texture3D can be used only on the same 2D map in all patches
                myViewport.DisplayTypeMode = myPresentationSetup.UseTexture1D ? DisplayTypeMode.Texture : DisplayTypeMode.Texture3D;
            }
            else
            {
                myViewport.DisplayTypeMode = DisplayTypeMode.Texture;
            }
            // Label auto-hiding is switched on in every case.
            this.myViewport.AutoHideLabes = true;
        }

        /// <summary>
        /// Builds the command argument from the source, the drawing setup, the live presentation
        /// setup and the optional extra data, then runs the design selection command.
        /// </summary>
        private void SetSelection(IConnectionDataRepository source, ConnectionDrawingSetup drawSetup, AdditionalPresentationData addData)
        {
            SesSelectionCommandArg arg = new SesSelectionCommandArg(source, drawSetup, PresentationSetup, addData);
            new SetSelectionIn3DPresentationCommand().Execute(arg);
        }

        /// <summary>
        /// Runs the results selection command with the given scene data model and the check setup.
        /// </summary>
        private void SetSelectionForResult(IConnectionDataRepository source, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup,IDataModel sceneModel)
        {
            SetSelectionInForResultsCommandArg arg = new SetSelectionInForResultsCommandArg(source, drawSetup, PresentationSetup, checkSetup, sceneModel);
            new SetSelectionIn3DForResultsCommand().Execute(arg);
        }

        /// <summary>
        /// Refreshes the selection on the results scene without rebuilding it.
        /// </summary>
        private void UpdateSelectionForResult(IConnectionDataRepository source,
            ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup)
        {
            IDataModel presentationModel = GetPresentationDataModel(myViewport);

            if(resPresenter != null)
            {
                resPresenter.ShowScene(true);
            }
            ConModelPresenter.ShowScene(false);

            // Items selected before the command are refreshed here, so they are redrawn even if
            // the command changes the selection.
            foreach (IModelItem modelItem in myPresentationSetup.SelectedItems)
            {
                presentationModel.UpdateDataElement(modelItem);
            }
                   

            SetSelectionForResult(source, drawSetup,checkSetup, presentationModel);
               

            // Items selected after the command are refreshed, then one Notify publishes all the
            // updates together.
            foreach (IModelItem modelItem in myPresentationSetup.SelectedItems)
            {
                presentationModel.UpdateDataElement(modelItem);
            }
                    

            presentationModel.Notify();
        }

        /// <summary>
        /// The viewport argument is not read; every caller gets the same single data model
        /// instance.
        /// </summary>
        IDataModel GetPresentationDataModel(IViewport viewPort)
        {
            if (myPresentationDataModel == null)
            {
                myPresentationDataModel = new ConnectionPresentModel();
            }

            return myPresentationDataModel;
        }

        /// <summary>
        /// True only when results data exist, the results are of type BLfemResults and the FEM
        /// results table is selected.
        /// </summary>
        bool BucklingPresentation(IConnectionDataRepository source, CheckSetupData setup)
        {
            if (source.ResultsData != null && source.ResultsData.ResultsSettings.TypeResults == TypeResults.BLfemResults
                && setup.SelectedTable == CheckSetupData.TypeTable.FEMResults)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies drawing options from the drawing setup into the shared presentation setup before
        /// every draw; a missing setup or palette is created first.
        /// </summary>
        private void SetPresentationSetup(ConnectionDrawingSetup drawSetup, bool report)
        {
            if (myPresentationSetup == null)
            {
                myPresentationSetup = new ConnectionPresenterSetup();

                Scene3DSetup pSetup = new Scene3DSetup();
                myPresentationSetup.UseTexture1D = pSetup.Use1DTextures;
            }

            if (myPresentationSetup.PaletteSetting == null)
            {
                myPresentationSetup.PaletteSetting = new PaletteSettingData();
            }

            // Example: Rendered or Wireframe gives a transparent palette, while Opaque or Results
            // gives an opaque one.
            if (drawSetup.Transparency == eConnectionTransparency.Rendered || drawSetup.Transparency == eConnectionTransparency.Wireframe)
            {
                myPresentationSetup.PaletteSetting.TransparencySetting = Transparency.Transparency;
            }
            else
            {
                myPresentationSetup.PaletteSetting.TransparencySetting = Transparency.Opaque;
            }

            myPresentationSetup.DrawMemberLabel = drawSetup.DisplayMemberLabel;
            myPresentationSetup.DrawPlateLabel = drawSetup.DisplayPlateLabel;

            // Loads are never drawn for the Workshop task, whatever DisplayLoad says.
            myPresentationSetup.DrawLoad = drawSetup.DisplayLoad && !(drawSetup.ActualTaskID == TaskIdent.Workshop);
            myPresentationSetup.DrawBeamModel = (drawSetup.Transparency == eConnectionTransparency.Wireframe);

            myPresentationSetup.DrawBeamLCS = drawSetup.DrawBeamLCS;
            myPresentationSetup.DeformedStructure = drawSetup.AnalysisModelDeformed;
            // Member axes are drawn in every mode except results, where they stay only for the
            // solution presentation.
            myPresentationSetup.DrawMemberAxis = (drawSetup.Transparency != eConnectionTransparency.Results)
                                                    || (drawSetup.SelectedPresentation == eSelectedPresentation.Solution);

            // Reads the clipping box service state, so the service must already exist.
            myPresentationSetup.ClippingBoxEditMode = myClippingBoxSrv.IsInEditMode;
            // Clipping-box mode needs a selected box with an id above zero and a mode other than
            // results.
            myPresentationSetup.ClippingBoxMode = drawSetup.IsClippingBox && drawSetup.ActualClippingBoxId> 0 && 
                !(drawSetup.Transparency == eConnectionTransparency.Results);
            myPresentationSetup.Report = report;
        }

        /// <summary>
        /// Holds the palette that RestorePresentationSetup puts back after a clipping-box draw.
        /// </summary>
        PaletteSettingData backupPaletteSettings;

        /// <summary>
        /// Replaces the palette with a mostly white one for clipping-box drawing, keeping the
        /// leader line text and section colours from the current palette.
        /// </summary>
        private void SetPresentationSetupForClippingBox(IConnectionDataRepository source, ConnectionDrawingSetup drawSetup)
        {
            // The backup is taken before validation, so when the box is invalid the palette stays
            // unchanged and the later restore puts back the same object.
            backupPaletteSettings = myPresentationSetup.PaletteSetting;
            
            if (!ValidateClippingBox(source, drawSetup))
            {
                return;
            }

            // Only the colours set here are given explicitly; apart from the two copied values,
            // every other palette value is whatever a new PaletteSettingData holds.
            myPresentationSetup.PaletteSetting = new PaletteSettingData()
            {
                Members = System.Windows.Media.Colors.White,
                Plates = System.Windows.Media.Colors.White,
                Welds = System.Windows.Media.Colors.LightGray,
                Current = System.Windows.Media.Colors.White,
                LeaderLineText = myPresentationSetup.PaletteSetting.LeaderLineText,
                Section = myPresentationSetup.PaletteSetting.Section
            };
        }

        /// <summary>
        /// Puts back the palette saved by the last SetPresentationSetupForClippingBox call.
        /// </summary>
        private void RestorePresentationSetup()
        {
            myPresentationSetup.PaletteSetting = backupPaletteSettings;
        }

        /// <summary>
        /// A box is valid only when its id is in the source's clipping box dictionary and its plate
        /// can still be found in the connection model.
        /// </summary>
        private bool ValidateClippingBox(IConnectionDataRepository source, ConnectionDrawingSetup drawSetup)
        {
            if (!source.DataWs.ClippingBox.TryGetValue(drawSetup.ActualClippingBoxId ,out ClippingBoxData data))
            {
                return false;
            }

            if(AddClippingBox.GetPlateForClippingBox(data.PlateIdent, source.ConnectionOperations.ConnectionModel) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the cleanup, then tells the garbage collector not to finalize this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanup runs only when called from Dispose and only once it has not already completed;
        /// with disposing false nothing is done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Any exception during cleanup is discarded and disposed stays false, so a
                    // later Dispose call runs the cleanup again.
                    try
                    {
                        // Cleanup
                        ClearScene();
                        if (myPresenter != null)
                        {
                             myPresenter.Dispose();
                             myPresenter = null;
                        }
                        if (resPresenter != null)
                        {
                            resPresenter.Dispose();
                            resPresenter = null;
                        }

                        // Dropping the viewport means any draw after disposal has no viewport to
                        // work on.
                        myViewport = null;

                        disposed = true;
                    }
                    catch
                    {
                    }


                }
            }
        }

       
    }
}
