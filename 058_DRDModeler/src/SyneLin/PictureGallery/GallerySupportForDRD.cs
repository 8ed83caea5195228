/*
 * Renders DRD editor items into PNG pictures for the picture gallery. The constructor builds an
 * offscreen borderless WPF window hosting a 3D viewport on the UI thread, and that window and
 * viewport are reused for every 3D render until Dispose. CreateSnapshot creates a gallery item,
 * stores the drawing, loads, reinforcement, check and scene-type settings in it as key/value
 * entries, and writes a PNG under a new GUID name. CreatePicture reads those entries back and
 * resolves the scene type. It then either prints a Scene2D through the report helper or draws into
 * the shared viewport and renders it at triple size before shrinking the bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using GALVENO;
using CI.GraphicModel;
using CI.CommonUI;
using GALVENO.UI.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Reinforcement;
using SyneLin.OpenModel.Result;
using DRDModeler.DRDPlugIn;
using DRDModeler.DRDPlugIn.Service.Scene3D;
using DRDModeler.DRDPlugIn.Service.Gallery;
using DRDModeler.Report.HtmlReport.Tools;
using CI.SceneDrw2D;
using SyneLin.PictureGallery.Model;
using DRDModeler.Properties;
using CI.DataModel;
using SyneLin.IdeaProject;
using Shell;
using PrideZa.Diagnostics;

namespace SyneLin.PictureGallery
{
    /// <summary>
    /// Gallery presenter for one DRD editor item; the window, host and viewport created here are
    /// shared state for every CreatePicture3D call and are released only by Dispose.
    /// </summary>
    public class GallerySupportForDRD : IGalleryItemPresenter
    {
        /// <summary>
        /// Borderless window kept out of the taskbar; CreatePicture3D shows it for each 3D render
        /// and hides it again afterwards.
        /// </summary>
        Window my3DWindow;
        WindowsFormsHost ctrl;
        /// <summary>
        /// Viewport hosted inside ctrl; Dispose sets it to null, and CreatePicture3D returns false
        /// when it is null.
        /// </summary>
        IViewport viewPort;

        /// <summary>
        /// Base picture size in pixels; both render paths start from 700 by 400 and scale it only
        /// when a positive scale is passed.
        /// </summary>
        const double ViewportWidth = 700;
        const double ViewportHeight = 400;

        /// <summary>
        /// Supplies the model, gallery controller, palette and the 2D scenes; the 2D path also
        /// casts it to IDRDesignDataRepository.
        /// </summary>
        DRDEditorItem context;
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("gallery.gallerySupportForDRD");

        /// <summary>
        /// Created at the start of each 3D render inside the dispatcher call and disposed and
        /// nulled at its end; Dispose also releases it if it is still set.
        /// </summary>
        Scene3DController mySceneController;

        /// <summary>
        /// Everything is built inside Dispatcher.Invoke so the WPF and viewport objects belong to
        /// the UI thread, whatever thread constructs the presenter.
        /// </summary>
        public GallerySupportForDRD(DRDEditorItem context)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.context = context;

                ctrl = new WindowsFormsHost();
                ctrl.Child = GALVENO.EyeshotStarter.ViewPortCreator.CreatePlainViewPort();
                viewPort = ctrl.Child as IViewport;
                viewPort.FSAASamples = AntialiasingSamplesNumberType.Samples16;
                viewPort.EnableAntiAliasing = true;   
                viewPort.ShadowVisible = false;
                viewPort.PlanarReflections = false;

                ctrl.Height = ViewportHeight;
                ctrl.Width = ViewportWidth;
                // The host starts 600 px in from the left while the window is only 300 by 100, so
                // the window's visible area shows the text border placed top-right rather than the
                // viewport.
                ctrl.Margin = new Thickness(600, 0, 0, 0);

                Grid grd = new Grid();
                grd.Children.Add(ctrl);

                TextBlock textBlock = new TextBlock();
                textBlock.Text = Resources.GalleryPictureRendering;
                textBlock.Margin = new Thickness(30, 30, 0, 0);
                Border bor = new Border();
                bor.BorderThickness = new System.Windows.Thickness(2);
                bor.Child = textBlock;
                bor.Width = 300;
                bor.Height = 100;
                bor.Margin = new Thickness(0);
                bor.VerticalAlignment = VerticalAlignment.Top;
                bor.HorizontalAlignment = HorizontalAlignment.Right;

                grd.Children.Add(bor);

                my3DWindow = new Window();
                my3DWindow.Content = grd;
                my3DWindow.ShowInTaskbar = false;
                my3DWindow.Width = 300;
                my3DWindow.Height = 100;
                my3DWindow.WindowStyle = WindowStyle.None;
            }));

        }

        /// <summary>
        /// Vytvoří obrázek do pracovní složky aplikace.
        /// </summary>
        public IPictureGalleryItem CreateSnapshot(string templateDirTemp, IViewport viewport, DRDDrawingSetup drawSetup, GeometrySetupData geomSetup, LoadsSetupData loadsSetup, ReinforSetupData reinfSetup, CheckSetupData checkSetup, eGallerySceneType sceneType)
        {
            // The controller is fetched outside the try, so a failure here reaches the caller
            // instead of being logged.
            IPictureGalleryController gallery = context.GetPictureGalleryController();
            IPictureGalleryItem ret = null;
            // Any failure while building the item or writing its file is logged with the
            // directory, and the method then returns null.
            try
            {
                ret = GetGalleryItem(templateDirTemp, viewport, drawSetup, geomSetup, loadsSetup, reinfSetup, checkSetup, sceneType, gallery);
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("CreateSnapshot dir:" + templateDirTemp, ex);
            }

            gallery = null;
            return ret;
        }

        private IPictureGalleryItem GetGalleryItem(string templateDirTemp, IViewport viewport, DRDDrawingSetup drawSetup, GeometrySetupData geomSetup, LoadsSetupData loadsSetup, ReinforSetupData reinfSetup,  CheckSetupData checkSetup, eGallerySceneType sceneType, IPictureGalleryController gallery)
        {

            // CreateDirectory does nothing when the folder already exists, so repeated snapshots
            // share one folder.
            Directory.CreateDirectory(templateDirTemp);

            // A new GUID per picture keeps snapshots in the same folder from overwriting each
            // other; only the bare file name is stored on the item.
            string nm = Guid.NewGuid().ToString() + ".png";
            string currPath = Path.Combine(templateDirTemp, nm);

            IPictureGalleryItem templ = gallery.GetFactory().CreateItem();

            templ.Name = CreateDefaultNameOfPicture(drawSetup, checkSetup, context);
            templ.ThumbnailFileName = nm;
            // Links the item to this presenter through its fixed RegistrationID.
            templ.PresenterID = RegistrationID;

            // These helpers store the settings as entries in template.Setup; CreatePicture later
            // looks up keys such as "GallerySceneType" and "DrawingSetup.EyeshotDrawing" from
            // them.
            GalleryItemHelper.AddDrawSetupData(drawSetup, templ);
            GalleryItemHelper.AddLoadsSetupData(loadsSetup, templ);
            GalleryItemHelper.AddReinfSetupData(reinfSetup, templ);
            GalleryItemHelper.AddCheckSetupData(checkSetup, templ);

            // The resolved type is what gets stored. For example, NotSpecified with EyeshotDrawing
            // true in the geometry task is saved as Scene3D.
            var resolvedType = ResolveGallerySceneType(sceneType, drawSetup.EyeshotDrawing, drawSetup.Full3DMember1DDrawing, drawSetup.ActualTaskID);

            GalleryItemHelper.AddSceneTypeData(resolvedType, templ);
            if (resolvedType == eGallerySceneType.Scene3D)
            {
                // Camera data is stored only for 3D items, with a viewport scale of 0.8.
                double viewportScale = 0.8;
                GalleryItemHelper.AddViewportData(viewport, viewportScale, templ);
            }

            // The picture is rendered from the finished item through the same overload used to
            // redraw stored items, so every setup entry must already be added at this point.
            CreatePicture(currPath, templ);

            return templ;
        }

        #region IPictureGalleryItemPresenter

        /// <summary>
        /// Fixed GUID identifying this presenter; each get builds a new Guid with the same value.
        /// </summary>
        public Guid RegistrationID
        {
            get
            {
                return new Guid("{1250BE48-7B9A-4E01-A108-794B2C0B24BA}");
            }
        }

        /// <summary>
        /// FileMode.Create overwrites any existing file. Rendering errors are logged with the file
        /// and item name and return false, leaving the file behind, while errors opening the file
        /// are not caught.
        /// </summary>
        public bool CreatePicture(string pictureFileName, IPictureGalleryItem template, string watermark = null, double scale = -1, object dataContext = null)
        {
            using (FileStream s = new FileStream(pictureFileName, FileMode.Create, FileAccess.Write))
            {
                try
                {
                    return CreatePicture(s, template, watermark, scale, dataContext);
                }
                catch (Exception ex)
                {
                    ideaLogger.LogError("CreatePicture fn:" + pictureFileName + ", templ:" + template?.Name, ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns false without drawing when any of the three drawing entries is missing. Stored
        /// enum values are expected as strings and the two flags as booleans.
        /// </summary>
        public bool CreatePicture(Stream pictureStream, IPictureGalleryItem template, string watermark = null, double scale = -1, object dataContext = null)
        {
            var sceneTypeItem = template.Setup.Find(x => x.Key == "GallerySceneType");
            // A missing scene-type entry counts as NotSpecified, so the type is then chosen from
            // the stored drawing flags.
            var sceneType = sceneTypeItem == null ? eGallerySceneType.NotSpecified : (eGallerySceneType)Enum.Parse(typeof(eGallerySceneType), (string)sceneTypeItem.Value);


            var eyeshot = template.Setup.Find(x => x.Key == "DrawingSetup." + nameof(DRDDrawingSetup.EyeshotDrawing));
            var full3D = template.Setup.Find(x => x.Key == "DrawingSetup." + nameof(DRDDrawingSetup.Full3DMember1DDrawing));
            var actualTaskID = template.Setup.Find(x => x.Key == "DrawingSetup." + nameof(DRDDrawingSetup.ActualTaskID));


            if (eyeshot != null && full3D != null && actualTaskID != null)
            {
                var taskId = (TaskIdent)Enum.Parse(typeof(TaskIdent), (string)actualTaskID.Value);
                // A stored explicit type wins over the flags; for example, a stored
                // Scene2DDetailedCheck goes to the 2D path with detailedCheck set.
                var resolvedType = ResolveGallerySceneType(sceneType, (bool)eyeshot.Value, (bool)full3D.Value, taskId);
                if (resolvedType == eGallerySceneType.Scene3D)
                {
                    return CreatePicture3D(pictureStream, template, watermark, scale);
                }
                else
                {
                    // Every resolved type other than Scene3D is drawn in 2D, and only
                    // Scene2DDetailedCheck turns on the detailed check scene.
                    return CreatePicture2D(pictureStream, template, watermark, scale, resolvedType == eGallerySceneType.Scene2DDetailedCheck);
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a Scene2D for the stored task and prints it to the stream; the watermark
        /// parameter is not used on this path. A task with no case keeps the empty Scene2D created
        /// below.
        /// </summary>
        private bool CreatePicture2D(Stream pictureStream, IPictureGalleryItem template, string watermark, double scale, bool detailedCheck)
        {
            var paletteSetting = (context.Owner as DRDEditor).PaletteSettings;

            DRDDrawingSetup drawSetup = new DRDDrawingSetup();
            GalleryItemHelper.FillDrawingSetup(template, drawSetup);

            IDRModel2D drm = ((IDRDesignDataRepository)context).DRDesignOperations.DRDesignModel2D;
            var scena = new Scene2D();


            // Each case refills its own setup object from the stored entries before asking the
            // context for the matching scene.
            switch (drawSetup.ActualTaskID)
            {
                case TaskIdent.mDRDGeometry:
                    var geomSetup = new GeometrySetupData();

                    scena = context.GeometryScene(drm, geomSetup, drawSetup, paletteSetting);
                    break;
                case TaskIdent.mDRDLoads:
                    var loadsSetup = new LoadsSetupData();
                    GalleryItemHelper.FillLoadsSetup(template, loadsSetup);

                    scena = context.LoadsScene(drm, loadsSetup, drawSetup, paletteSetting);
                    break;
                case TaskIdent.mDRDReinfor:
                    var reinfSetup = new ReinforSetupData();
                    GalleryItemHelper.FillReinfSetup(template, reinfSetup);

                    scena = context.ReinforcementsScene(drm, reinfSetup, drawSetup, paletteSetting);
                    break;
                case TaskIdent.mDRDCheck:
                    var checkSetup = new CheckSetupData();
                    GalleryItemHelper.FillCheckSetup(template, checkSetup);

                    // Check results are fetched once and shared by the result, detail and legend
                    // steps below.
                    var res = context.GetCheckResultsData(checkSetup, false);

                    if (detailedCheck)
                    {
                        context.CheckResultsScene(drm, checkSetup, drawSetup, paletteSetting, res);
                        scena = context.CheckResultsDetailScene(drm, checkSetup, drawSetup, paletteSetting, res);
                    }
                    else
                        scena = context.CheckResultsScene(drm, checkSetup, drawSetup, paletteSetting, res);

                    {
                        // The legend is scaled to the scene's height and inserted to its right.
                        // Example: scene Right 10 and height 4, legend 2 wide and 8 high give scl
                        // 0.5 and x = (10 + 2*0.5) * 1.1 = 12.1, with y = scene Top + legend Top.
                        var legend = context.CheckResultsLegendScene();
                        if (legend != null)
                        {
                            if (!legend.Bounds.IsEmpty && scena != null)
                            {
                                if (!scena.Bounds.IsEmpty)
                                {
                                    var scl = scena.Bounds.Height / legend.Bounds.Height;
                                    var wixel = new System.Windows.Point((scena.Bounds.Right + (legend.Bounds.Width * scl)) * 1.1, scena.Bounds.Top + legend.Bounds.Top);
                                    scena.AddBlockInsert(legend, scl, 0, wixel, "");
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Sizing example: scale 1 with scene bounds 10 by 5 and a height correction of 1 gives
            // width 700 and height 350, with height capped at 600. A scale of zero or less (the
            // default is -1), a null or empty scene, or a zero-width scene keeps 700 by 400.
            try
            {
                double width = ViewportWidth;
                double height = ViewportHeight;

                if (scena != null && scale.IsGreater(0, 1e-10))
                {
                    if (!scena.Bounds.IsEmpty)
                    {
                        if (!scena.Bounds.Width.IsZero(1e-9))
                        {
                            double heightCorr = DRDesignReportHelper.GetHeightCorrection(scena.Bounds.Width, scena.Bounds.Height);

                            width *= scale;
                            height = width * (scena.Bounds.Height / scena.Bounds.Width) * heightCorr;

                            height = Math.Min(height, 600);
                        }
                    }
                }

                // Exceptions from sizing or printing return false; exceptions from building the
                // scene above are not caught in this method.
                DRDesignReportHelper.PrintSceneToPng(width, height, pictureStream, 0, scena);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws the stored task into the shared viewport on the UI thread and writes a PNG, with
        /// an optional diagonal watermark.
        /// </summary>
        private bool CreatePicture3D(Stream pictureStream, IPictureGalleryItem template, string watermark, double scale)
        {
            if (viewPort == null)
            {
                return false;
            }

            // The render runs synchronously on the UI thread. Exceptions inside it propagate out
            // of Invoke, so after the null check the method returns false only through a caller's
            // catch.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                mySceneController = new Scene3DController(viewPort);

                // Shown before drawing and hidden only after the bitmap is saved.
                my3DWindow.Show();

                mySceneController.ClearScene();
                DRDDrawingSetup drawSetup = new DRDDrawingSetup();
                LoadsSetupData loadsSetup = new LoadsSetupData();
                // Sets a plain white background with no origin symbol or overlay text, and clears
                // the viewport before the stored settings are applied.
                viewPort.SetLinearGradientBackground(System.Drawing.Color.White, System.Drawing.Color.White, System.Drawing.Color.White, 0.5);
                viewPort.HideOriginSymbol();
                viewPort.BottomOverlayText = string.Empty;
                viewPort.Clear();

                GalleryItemHelper.FillDrawingSetup(template, drawSetup);
                GalleryItemHelper.FillLoadsSetup(template, loadsSetup);
                // Restores the camera stored with the item so the picture matches the saved view.
                GalleryItemHelper.FillViewportSetup(template, viewPort);

                viewPort.HiddenLinesEntityColor();
                mySceneController.PresentationSetup.PaletteSetting = (context.Owner as DRDEditor).PaletteSettings;

                mySceneController.PresentationSetup.SelectedItems.Clear();

                // There is no check case, so the 3D path draws nothing for the check task; when no
                // type is stored, resolution never picks 3D for that task.
                switch (drawSetup.ActualTaskID)
                {
                    case TaskIdent.mDRDGeometry:
                        mySceneController.DrawGeometryView(context, drawSetup, drawDimensions_: false, galleryDraw: true);
                        break;
                    case TaskIdent.mDRDLoads:
                        mySceneController.DrawLoadsView(context, drawSetup, loadsSetup, drawDimensions_: false);
                        break;
                    case TaskIdent.mDRDReinfor:
                        mySceneController.DrawReinforcementView(context, drawSetup, drawDimensions_: false, galleryDraw: true);
                        break;
                    default:
                        break;
                }

                // The scene is refreshed before RenderToBitmap so the new entities are included.
                viewPort.RefreshScene();
                viewPort.Invalidate();

                double width = ViewportWidth;
                double height = ViewportHeight;

                // Example: scale 0.5 gives 350 by 200; the viewport renders 1050 by 600, and that
                // bitmap is shrunk to 350 by 200 as triple-size supersampling.
                if (scale.IsGreater(0, 1e-10))
                {
                    width *= scale;
                    height *= scale;
                }

                using (var bmp = BitmapHelper.ResizeBitmap(viewPort.RenderToBitmap((int)(width * 3), (int)(height * 3)), new System.Drawing.Size((int)width, (int)height)))
                {

                    // The origin moves to the bottom-right corner and rotates by -45 degrees. The
                    // text is offset by the measured size of a fixed sample string, not the
                    // watermark itself, so it runs along the diagonal toward that corner. An alpha
                    // of 50 keeps the light grey faint.
                    if (!string.IsNullOrEmpty(watermark))
                    {
                        System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp);
                        graphics.TranslateTransform(bmp.Width, bmp.Height);
                        graphics.RotateTransform(-45);
                        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        System.Drawing.Font fontWatermark = new System.Drawing.Font("Tahoma", 48);
                        var textHeight = graphics.MeasureString("Sample Studio EDUCATIONAL VERSION", fontWatermark);

                        using (var brushWatermark = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(50, 234, 234, 234)))
                            graphics.DrawString(watermark, fontWatermark, brushWatermark, -1 * textHeight.Width, -1 * textHeight.Height);
                        graphics.Flush();
                        fontWatermark.Dispose();
                        graphics.Dispose();
                    }

                    // Written into the caller's stream, which is not closed here.
                    bmp.Save(pictureStream, System.Drawing.Imaging.ImageFormat.Png);
                    bmp.Dispose();
                }

                // Cleanup restores the shared state: scene and viewport are cleared, the window is
                // hidden, and the controller is disposed and nulled so the next render creates a
                // fresh one.
                mySceneController.ClearScene();
                viewPort.Clear();

                my3DWindow.Hide();
                mySceneController.Dispose();
                mySceneController = null;


            }));
            return true;
        }

        /// <summary>
        /// An explicit type is returned unchanged. NotSpecified becomes Scene3D only when either 3D
        /// flag is set and the task is not the check. For example, full3D in the loads task gives
        /// Scene3D, while the same flags in the check task give Scene2D.
        /// </summary>
        static private eGallerySceneType ResolveGallerySceneType(eGallerySceneType spefifiedSceneType, bool eyeshotDrawing, bool full3DMember1DDrawing, TaskIdent actualTaskID)
        {
            if (spefifiedSceneType == eGallerySceneType.NotSpecified)
            {
                if ((eyeshotDrawing || full3DMember1DDrawing) && actualTaskID != TaskIdent.mDRDCheck)
                    return eGallerySceneType.Scene3D;
                else
                    return eGallerySceneType.Scene2D;
            }
            else
                return spefifiedSceneType;
        }

        /// <summary>
        /// Maps the drawing setup onto a 2D presenter setup, fixing input loads on, solver data
        /// off, active loads only and the loads type identifier.
        /// </summary>
        [Obsolete]
        private DRModel2DPresenterSetup CreatePresenterSetup(DRDDrawingSetup drawSetup, PaletteSettingData paletteSetting)
        {
            var res = new DRModel2DPresenterSetup()
            {
                DrawGrid = drawSetup.DrawGrid,
                DrawInputLoad = true,
                DrawSolverData = false,
                DrawReinforcement = drawSetup.DrawReinfocement,

                ActualCalcCase = drawSetup.ActualIdLoadCase,
                ActualItemId = drawSetup.ActualIdOfLoadEffect,
                TypeIdentStr = TypeIdent.drdLoads.ToString(),
                PaletteSetting = paletteSetting,
                LoadScale = drawSetup.LoadReactionScale,
                LoadWeight = drawSetup.LoadReactionWeight,
                LoadScaleAllTypes = !drawSetup.OneScaleAllLoads,
                DrawLcs = drawSetup.DrawBeamLCS,
                ActualLoadType = ActualLoadType.ActiveLoads,
                NonActualLoadDrawingType = NonActualLoadDrawingType.drt2D,
                InternalForcesAsGraph = false,
                InternalForceGraphN = drawSetup.InternalForcePresentationN,
                InternalForceGraphVz = drawSetup.InternalForcePresentationVz,
                InternalForceGraphMy = drawSetup.InternalForcePresentationMy,
                LabelForces = LabelInternalForces.Value,
                WallPresentType = drawSetup.Transparency == eDRDesignTransparency.WireFrame ? WallPresentType.wptDRContourBlack : WallPresentType.wptDRTranspNone,
                LabelModelItemName = drawSetup.DisplayMemberLabel
            };

            return res;
        }

        /// <summary>
        /// Builds "&lt;model name&gt; - " followed by the task caption; the check task appends "-"
        /// and the table caption. checkSetup is read only for the check task.
        /// </summary>
        public static string CreateDefaultNameOfPicture(DRDDrawingSetup drawSetup, CheckSetupData checkSetup, DRDEditorItem context)
        {
            string ret = string.Format("{0} - ", context.DRDesignModel2D.Name);

            switch (drawSetup.ActualTaskID)
            {
                case TaskIdent.mDRDGeometry:
                    ret += Resources.Geometry;
                    break;
                case TaskIdent.mDRDLoads:
                    ret += Resources.Loads;
                    break;
                case TaskIdent.mDRDReinfor:
                    ret += Resources.Reinforcement;
                    break;
                case TaskIdent.mDRDCheck:
                    ret += Resources.Check;
                    ret = ret + "-" + GetResultCaption(checkSetup);
                    break;
                default:
                    ret += Resources.Screenshot;
                    break;
            }

            return ret;
        }



        /// <summary>
        /// Maps the selected check table to its caption; any other table falls back to the generic
        /// result caption.
        /// </summary>
        private static string GetResultCaption(CheckSetupData checkSetup)
        {
            string result = String.Empty;
            switch (checkSetup.SelectedTable)
            {
                case CheckSetupData.TypeTable.Summary:
                    result = Resources.Summary;
                    break;
                case CheckSetupData.TypeTable.UlsStrength:
                    result = Resources.Strength;
                    break;
                case CheckSetupData.TypeTable.BondModel:
                    result = Resources.Bond;
                    break;
                case CheckSetupData.TypeTable.StressLimitation:
                    result = Resources.Stress;
                    break;
                case CheckSetupData.TypeTable.CrackWidth:
                    result = Resources.Crack;
                    break;
                case CheckSetupData.TypeTable.UlsDeflection:
                    result = Resources.Deflection;
                    break;
                default:
                    result = Resources.Result;
                    break;
            }
            return result;
        }
        #endregion IPictureGalleryItemPresenter

        /// <summary>
        /// Once set, further Dispose calls return immediately.
        /// </summary>
        bool disposed = false;
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources
            Dispose(true);

            // Tell the garbage collector that the object doesn't require any
            // cleanup when collected since Dispose was called explicitly.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, releases on the UI thread a controller left from an interrupted
        /// render, then closes the window, drops the viewport and disposes the host. With false,
        /// nothing is released, but the flag is still set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (mySceneController != null)
                    {
                        mySceneController.Dispose();
                        mySceneController = null;
                    }

                    my3DWindow.Close();
                    my3DWindow = null;
                    viewPort = null;
                    if (ctrl != null)
                    {
                        ctrl.Dispose();
                    }
                }));
            }

            disposed = true;
            return;
        }

    }
}
