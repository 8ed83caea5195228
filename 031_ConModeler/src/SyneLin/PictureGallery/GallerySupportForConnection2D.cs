/*
 * Turns a stored gallery item into a PNG picture of a 2D connection check, and makes new gallery
 * items by saving the current check and drawing settings as key/value setup entries.
 * CreateSnapshot writes every setting and a fingerprint into a new item, then calls the file
 * overload of CreatePicture, which opens the file and passes it to the stream overload. The stream
 * overload reads the same keys back into fresh setup objects and recomputes the fingerprint from
 * the check settings. It renders the check scene and the legend side by side only when that
 * fingerprint matches the stored one. The fingerprint names the selected result row by the ids of
 * its model objects, and the naming helpers build a default caption from the drawing task and
 * presentation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using CI.Common.Tools;
using CI.ControlLibraryWpf.Controls;
using PrideZa.Diagnostics;
using SyneLin.PictureGallery.Model;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using CI.BasicTypes;
using System.IO;
using CI.SceneDrw2D;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.Connections;
using System.Collections.Generic;

namespace SyneLin.PictureGallery
{
    /// <summary>
    /// Gallery presenter for 2D connection check pictures; every lookup of results, scenes, model
    /// objects and the gallery controller goes through the injected context.
    /// </summary>
    class GallerySupportForConnection2D : IGalleryItemPresenter
    {
        #region private Fields
        /// <summary>
        /// Set once in the constructor and used by every method; all rendering and fingerprinting
        /// depend on it.
        /// </summary>
        private IConnEditorItem context;
        #endregion

        #region Constructor
        public GallerySupportForConnection2D(IConnEditorItem context)
        {
            this.context = context;
        }
        #endregion

        #region Public fields
        /// <summary>
        /// Written into PresenterID of each item made by CreateSnapshot and returned by
        /// RegistrationID, so stored items and this presenter carry the same id.
        /// </summary>
        public static Guid registrationID = new Guid("{AABE0B15-A515-48FC-AE02-48A05BA0236B}");
        #endregion

        #region Logger
        /// <summary>
        /// Shared by the two catch blocks, which log the failure and return false or null.
        /// </summary>
        static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("pictureGallery.gallerySupportForConnection2D");
        #endregion

        #region IGalleryPacketProvider Members
        public Guid RegistrationID
        {
            get
            {
                return registrationID;
            }
        }

        /// <summary>
        /// The file is opened with FileMode.Create, so an existing file is truncated. Opening
        /// happens outside the try, so a failure to open propagates to the caller. Rendering
        /// failures are logged and return false, and the using block still closes the stream, which
        /// can leave an empty or partial file behind.
        /// </summary>
        public bool CreatePicture(string pictureFileName, IPictureGalleryItem template, string watermark = null, double scale = 1.0f, object dataContext = null)
        {
            using (FileStream fs = new FileStream(pictureFileName, FileMode.Create, FileAccess.Write))
            {
                try
                {
                    return CreatePicture(fs, template, watermark, scale, dataContext);
                }
                catch (Exception ex)
                {
                    ideaLogger.LogError("CreatePicture fn:" + pictureFileName
                        + ", templ:" + template?.Name, ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Each known key is looked up in template.Setup, and a missing key keeps the default of
        /// the new setup object. Values are unboxed directly, so an int, bool or double entry must
        /// hold exactly that type. Enum settings are stored as their names and read back with
        /// Enum.Parse. The method returns false without writing to the stream when the fingerprint
        /// check fails.
        /// </summary>
        public bool CreatePicture(Stream pictureStream, IPictureGalleryItem template, string watermark = null, double scale = 1.0f, object dataContext = null)
        {
			CheckSetupData check = new CheckSetupData();
			ConnectionDrawingSetup drawSetup = new ConnectionDrawingSetup();
            // Stays empty when the template has no Fingerprint entry, so it then matches only an
            // empty recomputed fingerprint, as for a table that CreateFingerprint does not handle.
            string fingerprint = string.Empty;

            // Check data
            SetupItem item = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.ActualIdLoadCase");
            if (item != null)
                check.ActualIdLoadCase = (int)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.ActualItemBucklingTable");
            if (item != null)
                check.ActualItemBucklingTable = (int)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.ActualItemTable");
            if (item != null)
                check.ActualItemTable = (int)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.ActualStiffness");
            if (item != null)
                check.ActualStiffness = (CheckSetupData.TypeStiffness)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.CurrentExtremCaseItemData");
            if (item != null)
                check.CurrentExtremCaseItemData = (int)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.SelectedTable");
            if (item != null)
                check.SelectedTable = (CheckSetupData.TypeTable)Enum.Parse(typeof(CheckSetupData.TypeTable), (string)item.Value);

            // Drawing data
            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualTaskID");
            if (item != null)
                drawSetup.ActualTaskID = (TaskIdent)Enum.Parse(typeof(TaskIdent), (string)item.Value);

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.AnalysisModelDeformed");
            if (item != null)
                drawSetup.AnalysisModelDeformed = (bool)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DisplayLoad");
            if (item != null)
                drawSetup.DisplayLoad = (bool)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DisplayMemberLabel");
            if (item != null)
                drawSetup.DisplayMemberLabel = (bool)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DisplayPlateLabel");
            if (item != null)
                drawSetup.DisplayPlateLabel = (bool)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DrawBeamLCS");
            if (item != null)
                drawSetup.DrawBeamLCS = (bool)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.PerspectiveProjection");
            if (item != null)
                drawSetup.PerspectiveProjection = (bool)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.SceneView");
            if (item != null)
                drawSetup.SceneView = (eSceneView)Enum.Parse(typeof(eSceneView), (string)item.Value);

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.SelectedPresentation");
            if (item != null)
                drawSetup.SelectedPresentation = (eSelectedPresentation)Enum.Parse(typeof(eSelectedPresentation), (string)item.Value);

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.Transparency");
            if (item != null)
                drawSetup.Transparency = (eConnectionTransparency)Enum.Parse(typeof(eConnectionTransparency), (string)item.Value);

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualIdLoadCase");
            if (item != null)
                drawSetup.ActualIdLoadCase = (int)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualIdOfLoadEffect");
            if (item != null)
                drawSetup.ActualIdOfLoadEffect = (int)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualIdOfOPCommand");
            if (item != null)
                drawSetup.ActualIdOfOPCommand = (int)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.BoltForces");
            if (item != null)
                drawSetup.BoltForces = (bool)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DeformationIncrease");
            // Unboxing to double needs a boxed double; a boxed int here would throw
            // InvalidCastException.
            if (item != null)
                drawSetup.DeformationIncrease = (double)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DrawMesh");
            if (item != null)
                drawSetup.DrawMesh = (bool)item.Value;

            item = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ResultNodesElements");
            if (item != null)
                drawSetup.ResultNodesElements = (eResultNodesElements)Enum.Parse(typeof(eResultNodesElements), (string)item.Value);

            item = template.Setup.FirstOrDefault(x => x.Key == "Fingerprint");
            if (item != null)
                fingerprint = item.Value.ToString();

            // The fingerprint is rebuilt from the current model, so a template whose selected
            // plate, weld, block or bolt now has other ids is not drawn. Only the check settings
            // feed the fingerprint; the drawing settings do not.
            if (CreateFingerprint(check) != fingerprint)
                return false;

            // vykreslen data checku
            CheckResultsData checkResults = context.GetCheckResultsData(check);
            Scene2D sceneLegend = context.LegendScene(drawSetup, check, checkResults);
            Scene2D sceneCheck = context.CheckResultsScene(check, drawSetup, checkResults);

            // The grid is never shown in a window, so Measure, Arrange and UpdateLayout must be
            // called by hand before rendering, or the control has no laid-out size to draw.
            Grid grid = new Grid();
            TwoScene2DControl twoSceneControl = new TwoScene2DControl();
            twoSceneControl.Margin = new Thickness(0);
            grid.Children.Add(twoSceneControl);

            // default size of picture
            double width = 600;
            // The picture is always 600 × 400, and these same values become the pixel size handed
            // to WritePNG.
            double height = 400;

            grid.Width = width;
            grid.Height = height;
            grid.Measure(new Size(width, height));
            Rect r = new Rect(new Size(width, height));
            grid.Arrange(r);
            if (!string.IsNullOrEmpty(watermark))
            {
                // The watermark is set only on the left presenter, the one that shows the check
                // scene.
                twoSceneControl.LeftPresenter.WaterMark = watermark;
            }
            twoSceneControl.SceneLeft = sceneCheck;
            twoSceneControl.SceneRight = sceneLegend;
            twoSceneControl.Split = 0.666;
            // Layout is refreshed after the scenes and split are assigned so that the rendered
            // bitmap reflects them.
            grid.UpdateLayout();
            // The grid size is truncated to int for the bitmap dimensions; with 600 and 400
            // nothing is lost.
            BitmapFactory.WritePNG(grid, pictureStream, (int)grid.Width, (int)grid.Height);

            return true;
        }

        /// <summary>
        /// Create new gallery item and its picture in the template directory
        /// </summary>
        /// <param name="templateDirTemp">template dir</param>
        /// <returns></returns>
        public IPictureGalleryItem CreateSnapshot(string templateDirTemp, CheckSetupData checkSetup, ConnectionDrawingSetup drawSetup)
        {
            // The controller is fetched outside the try, so a failure there is not logged here.
            // The rest builds a new item, writes each setting under the key CreatePicture reads,
            // and renders it. The method returns the item on success, and returns null after a
            // failed render or any exception.
            IPictureGalleryController itemGallery = context.GetPictureGalleryController();
            try
            {
                // create files
                System.IO.Directory.CreateDirectory(templateDirTemp);
                // A new GUID per snapshot gives every thumbnail its own file name inside the
                // shared directory.
                string pictFileName = Guid.NewGuid().ToString() + ".png";
                string pictPathTemp = System.IO.Path.Combine(templateDirTemp, pictFileName);

                // default name
                IPictureGalleryItem templ = itemGallery.GetFactory().CreateItem();
                templ.Name = CreateDefaultNameOfPicture(drawSetup, checkSetup);
                templ.ThumbnailFileName = pictFileName;
                templ.PresenterID = GallerySupportForConnection2D.registrationID;

                // create setup - drawing
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualTaskID", Value = drawSetup.ActualTaskID.ToString(), ValueType = typeof(string).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.AnalysisModelDeformed", Value = drawSetup.AnalysisModelDeformed, ValueType = typeof(bool).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.DisplayLoad", Value = drawSetup.DisplayLoad, ValueType = typeof(bool).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.DisplayMemberLabel", Value = drawSetup.DisplayMemberLabel, ValueType = typeof(bool).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.DisplayPlateLabel", Value = drawSetup.DisplayPlateLabel, ValueType = typeof(bool).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawBeamLCS", Value = drawSetup.DrawBeamLCS, ValueType = typeof(bool).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.PerspectiveProjection", Value = drawSetup.PerspectiveProjection, ValueType = typeof(bool).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.SceneView", Value = drawSetup.SceneView.ToString(), ValueType = typeof(string).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.SelectedPresentation", Value = drawSetup.SelectedPresentation.ToString(), ValueType = typeof(string).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.Transparency", Value = drawSetup.Transparency.ToString(), ValueType = typeof(string).ToString() });

                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualIdLoadCase", Value = drawSetup.ActualIdLoadCase, ValueType = typeof(int).ToString() });

                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualIdOfLoadEffect", Value = drawSetup.ActualIdOfLoadEffect, ValueType = typeof(int).ToString() });

                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualIdOfOPCommand", Value = drawSetup.ActualIdOfOPCommand, ValueType = typeof(int).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.BoltForces", Value = drawSetup.BoltForces, ValueType = typeof(bool).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.DeformationIncrease", Value = drawSetup.DeformationIncrease, ValueType = typeof(double).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawMesh", Value = drawSetup.DrawMesh, ValueType = typeof(double).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "DrawingSetup.ResultNodesElements", Value = drawSetup.ResultNodesElements.ToString(), ValueType = typeof(eResultNodesElements).ToString() });

                // create setup - check
                templ.Setup.Add(new SetupItem() { Key = "CheckSetup.ActualIdLoadCase", Value = checkSetup.ActualIdLoadCase, ValueType = typeof(int).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "CheckSetup.ActualItemBucklingTable", Value = checkSetup.ActualItemBucklingTable, ValueType = typeof(int).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "CheckSetup.ActualItemTable", Value = checkSetup.ActualItemTable, ValueType = typeof(int).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "CheckSetup.ActualStiffness", Value = checkSetup.ActualStiffness, ValueType = typeof(int).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "CheckSetup.CurrentExtremCaseItemData", Value = checkSetup.CurrentExtremCaseItemData, ValueType = typeof(int).ToString() });
                templ.Setup.Add(new SetupItem() { Key = "CheckSetup.SelectedTable", Value = checkSetup.SelectedTable.ToString(), ValueType = typeof(string).ToString() });

                // fingerprint setup
                templ.Setup.Add(new SetupItem() { Key = "Fingerprint", Value = CreateFingerprint(checkSetup), ValueType = typeof(string).ToString() });

                //create picture and save to file
                if (!this.CreatePicture(pictPathTemp, templ))
                {
                    // The file overload creates the file before rendering, so a failed or rejected
                    // render leaves a file that is removed here.
                    File.Delete(pictPathTemp);
                    return null;
                }

                return templ;
            }
            catch (Exception ex)
            {
                // This catches failures from directory creation, item creation, rendering and the
                // file deletion alike.
                ideaLogger.LogError("CreateSnapshot dir:" + templateDirTemp, ex);
            }
            return null;
        }

        /// <summary>
        /// Create fingerpriint from current setup
        /// </summary>
        /// <returns></returns>
        public string CreateFingerprint(CheckSetupData checkSetup)
        {
            // Builds a string naming the selected result row through the ids of its model object,
            // or returns an empty string when the row, the object or the table kind is not found.
            // For example, a plate with OperationId 3, OperationSubId 1, PartType 2 on beam 5
            // whose cross-section has id 7 and type 4, and plate id 12, gives
            // "OID3,SID1,PT2,BM5,CSS7,CST4,PID12".
            CheckResultsData checkResults = context.GetCheckResultsData(checkSetup);
            if (checkSetup.SelectedTable == CheckSetupData.TypeTable.Plates)
            {
                // compute ID connectionPart
                    int plateUniqueID = checkSetup.ActualItemTable;
                    // The row must exist in the results under its unique id before the model is
                    // searched for the plate.
                    if (checkResults.Plates.ContainsKey(plateUniqueID) == false)
                        return string.Empty;

                // Plates are matched by UniqueId with a linear search over all plates.
                IPlate plate = context.ConnectionModel.AllPlates.Values.FirstOrDefault(plt => plt.UniqueId == plateUniqueID);
                if (plate == null)
                    return string.Empty;

                int plateType = (int)plate.PartType;

                int beamID = 0;
                int csID = 0;
                int csType = 0;
                int plateID = 0;

                // The owning beam is the first beam whose plate collection contains this plate;
                // with none, the beam and cross-section parts stay 0, as in "BM0,CSS0,CST0".
                IConnectedBeam beam = context.ConnectionModel.Beams.Values.FirstOrDefault(x => x.Plates.Values.Contains(plate));
                if (beam != null)
                {
                    beamID = beam.Id;
                    csID = beam.CrossSection.Id;
                    csType = (int)beam.CrossSection.CrossSectionType;
                    plateID = plate.Id;
                }
                return string.Format("OID{0},SID{1},PT{2},BM{3},CSS{4},CST{5},PID{6}", plate.OperationId, plate.OperationSubId, plateType, beamID, csID, csType, plate.Id);
            }

            if (checkSetup.SelectedTable == CheckSetupData.TypeTable.Welds)
            {
                if (checkResults.Welds.ContainsKey(checkSetup.ActualItemTable) == false)
                    return string.Empty;

                // The unique-id map of welds is rebuilt on every call, and the flag passed in
                // depends on whether welds are evaluated per plate, so the same ActualItemTable
                // can name a different weld in each mode.
                IDictionary<int, IWeld> uniqueIdWelds = ConnectionModelHelper.GetUniqueIdWelds(context.ConnectionModel.Welds, context.ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.Plate);
                IWeld weld = null;
                if (!uniqueIdWelds.TryGetValue(checkSetup.ActualItemTable, out weld))
                    return string.Empty;

                return string.Format("OID{0},SID{1},ID{2}", weld.OperationId, weld.OperationSubId, weld.Id);
            }

            if (checkSetup.SelectedTable == CheckSetupData.TypeTable.ConcreteBlock)
            {
                int cbUID = checkSetup.ActualItemTable;
                // Concrete block results are the only collection checked for null before use.
                if (checkResults.ConcreteBlocks == null)
                    return string.Empty;

                if (checkResults.ConcreteBlocks.ContainsKey(cbUID) == false)
                    return string.Empty;

                IConcreteBlock cb = context.ConnectionModel.ConcreteBlocks.Values.FirstOrDefault(x => x.UniqueId == cbUID);
                if (cb == null)
                    return string.Empty;

                return string.Format("OID{0},SID{1},ID{2}", cb.OperationId, cb.OperationSubId, cb.Id);
            }

            // Base plates produce a fingerprint in the same format as plates; only the results
            // collection used for the presence check differs.
            if (checkSetup.SelectedTable == CheckSetupData.TypeTable.BasePlates)
            {
                // compute ID connectionPart
                int plateUniqueID = checkSetup.ActualItemTable;
                if (checkResults.BasePlateShear.ContainsKey(plateUniqueID) == false)
                    return string.Empty;

                IPlate plate = context.ConnectionModel.AllPlates.Values.FirstOrDefault(plt => plt.UniqueId == plateUniqueID);
                if (plate == null)
                    return string.Empty;

                int plateType = (int)plate.PartType;

                int beamID = 0;
                int csID = 0;
                int csType = 0;
                int plateID = 0;

                IConnectedBeam beam = context.ConnectionModel.Beams.Values.FirstOrDefault(x => x.Plates.Values.Contains(plate));
                if (beam != null)
                {
                    beamID = beam.Id;
                    csID = beam.CrossSection.Id;
                    csType = (int)beam.CrossSection.CrossSectionType;
                    plateID = plate.Id;
                }
                return string.Format("OID{0},SID{1},PT{2},BM{3},CSS{4},CST{5},PID{6}", plate.OperationId, plate.OperationSubId, plateType, beamID, csID, csType, plate.Id);
            }

            // The three bolt tables share one path. Each first checks its own results collection,
            // then finds the connector by UniqueId and its grid.
            if (checkSetup.SelectedTable == CheckSetupData.TypeTable.Bolts || checkSetup.SelectedTable == CheckSetupData.TypeTable.BoltAnchors || checkSetup.SelectedTable == CheckSetupData.TypeTable.PreBolts)
            {
                if (checkSetup.SelectedTable == CheckSetupData.TypeTable.Bolts && checkResults.Bolts.ContainsKey(checkSetup.ActualItemTable) == false)
                    return string.Empty;

                if (checkSetup.SelectedTable == CheckSetupData.TypeTable.BoltAnchors && checkResults.BoltsAnchor.ContainsKey(checkSetup.ActualItemTable) == false)
                    return string.Empty;

                if (checkSetup.SelectedTable == CheckSetupData.TypeTable.PreBolts && checkResults.PreBolts.ContainsKey(checkSetup.ActualItemTable) == false)
                    return string.Empty;

                int boltUniqueID = checkSetup.ActualItemTable;
                IConnector bolt = context.ConnectionModel.AllConnectors.Values.FirstOrDefault(c => c.UniqueId == boltUniqueID);
                if (bolt == null)
                    return string.Empty;

                // The grid is the first one whose fasteners contain the connector; a connector in
                // no grid yields an empty fingerprint.
                IFastenerGrid boltGrid = context.ConnectionModel.ConnectorGrids.Values.FirstOrDefault(gr => gr.Fasteners.Contains(bolt));
                if (boltGrid == null)
                    return string.Empty;

                // The grid id is recorded, not the connector id, so connectors with the same
                // operation ids in one grid give the same fingerprint.
                return string.Format("OID{0},SID{1},BGID{2}", bolt.OperationId, bolt.OperationSubId, boltGrid.Id);
            }

            // Any other table yields an empty string, which matches a template whose Fingerprint
            // is empty or missing.
            return string.Empty;
        }

        /// <summary>
        /// Geometry pictures that are not solid get the Geometry caption. Solid geometry pictures
        /// combine the row name with the result caption, as in "&lt;row name&gt;, &lt;caption&gt;".
        /// Any other task gets the Screenshot caption.
        /// </summary>
        private string CreateDefaultNameOfPicture(ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup)
        {
            if (drawSetup.ActualTaskID == TaskIdent.Geometry)
            {
                if (drawSetup.Transparency != eConnectionTransparency.Solid)
                    return ConModeler.Properties.Resources.Geometry;
                else return this.TableItemIdent(drawSetup, checkSetup) + ", " + this.GetResultCaption(drawSetup);
            }
            else
                return ConModeler.Properties.Resources.Screenshot;
        }

        private string GetResultCaption(ConnectionDrawingSetup drawSetup)
        {
            // The load case name is appended with a comma and two spaces, and stays empty when the
            // load case id is not found.
            string lcaseName = string.Empty;
            LoadEffectData lcase = null;
            // The context must also implement IConnectionDataRepository, since the as-cast result
            // is dereferenced at once; the load case is looked up by the drawing setup's
            // ActualIdLoadCase.
            if ((context as IConnectionDataRepository).DataWs.Loads.TryGetValue(drawSetup.ActualIdLoadCase, out lcase))
                lcaseName = ",  " + lcase.Name;

            // Each presentation maps to its caption plus the load case suffix; for example,
            // EquivalentStress with a load case named "LE1" gives EqStressCaption followed by ",
            // LE1".
            switch (drawSetup.SelectedPresentation)
            {
                case eSelectedPresentation.EquivalentStrain:
                    return ConModeler.Properties.Resources.EqStrainCaption + lcaseName;

                case eSelectedPresentation.ElasticStrain:
                    return ConModeler.Properties.Resources.StrainCheck + lcaseName;

                case eSelectedPresentation.EquivalentStress:
                    return ConModeler.Properties.Resources.EqStressCaption + lcaseName;

                case eSelectedPresentation.ElasticStress:
                    return ConModeler.Properties.Resources.StressCheck + lcaseName;

                case eSelectedPresentation.PrestressForce:
                    return ConModeler.Properties.Resources.FondationStress + lcaseName;

                case eSelectedPresentation.Concrete_StressCheck:
                    return ConModeler.Properties.Resources.FoundationStressCheck + lcaseName;

                case eSelectedPresentation.Buckling:
                    return ConModeler.Properties.Resources.Buckling + lcaseName;

                case eSelectedPresentation.OverallCheck:
                    return ConModeler.Properties.Resources.OverallCheck + lcaseName;

                // NotSelected and any unlisted presentation give the Screenshot caption without a
                // load case suffix.
                case eSelectedPresentation.NotSelected:
                default:
                    return ConModeler.Properties.Resources.Screenshot;
            }
        }

        /// <summary>
        /// Reads the display name of the selected row straight from the results collection of the
        /// chosen table, so it relies on that row existing; a null results object yields an empty
        /// string.
        /// </summary>
        private string TableItemIdent(ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup)
        {
            int itemTableID = checkSetup.ActualItemTable;

            CheckResultsData results = context.GetCheckResultsData(checkSetup);
            if (results == null)
                return string.Empty;

            switch (checkSetup.SelectedTable)
            {
                case CheckSetupData.TypeTable.Welds:
                    WeldCheckResData rWeld = results.Welds[itemTableID];
                    // An unnamed weld row takes the name of the nearest named row at or below its
                    // id. For example, with rows 5 and 4 unnamed and row 3 named, row 3's Name and
                    // JoinedItemName are used. If no named row is found, the original row is kept.
                    if (string.IsNullOrEmpty(rWeld.Name))
                    {
                        // hleda v predchozich ID
                        for (int i = itemTableID; i >= 0; i--)
                        {
                            if (!string.IsNullOrEmpty(results.Welds[i].Name))
                            {
                                rWeld = results.Welds[i];
                                break;
                            }
                        }
                    }
                    // Adding the char ' ' puts a single space between the weld name and the joined
                    // item name.
                    return rWeld.Name + ' ' + rWeld.JoinedItemName;

                case CheckSetupData.TypeTable.BoltAnchors:
                    return results.BoltsAnchor[itemTableID].Name;

                case CheckSetupData.TypeTable.BasePlates:
                    return results.BasePlateShear[itemTableID].Name;

                case CheckSetupData.TypeTable.Bolts:
                    return results.Bolts[itemTableID].Name;

                case CheckSetupData.TypeTable.ConcreteBlock:
                    return results.ConcreteBlocks[itemTableID].Name;

                case CheckSetupData.TypeTable.Plates:
                    return results.Plates[itemTableID].Name;

                case CheckSetupData.TypeTable.PreBolts:
                    return results.PreBolts[itemTableID].Name;

                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
