/*
 * Handles the tendon editing tasks of the tendon designer view model. It edits the XY and XZ
 * polygon points of a bonded tendon in a table dialog, loads tendons from a template repository,
 * and saves the actual tendon as a template made of an XML body, a PNG thumbnail and a manifest.
 * It also bulk-edits the selected bonded tendons or pretensioned tendon groups. Saving and loading
 * meet through the same three keywords, the last of which carries the number of corrected spans of
 * the member allocation. Template import and the bulk edits commit the structural model and then
 * redraw through RefreshInfo and UpdateView, with the shared availableMainRefresh flag set before
 * that redraw. The other members switch the points dimension type, expose the load axis and hook
 * mouse events of the 2D scene.
 */
using CI.Common;
using CI.ControlLibraryWpf;
using CI.DataModel;
using CI.Drawing;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.LibrariesPresentation;
using CI.Loading;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Services.Common.SimpleMessage;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress;
using GALVENO.StructModel.Structure.Prestress.Tools;
using CI.StructureScene;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.UI.Common;
using GALVENO.UI.Common.SecondaryViewModels;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Services.Prestress.Version1_0;
using SyneLin.TemplateFileManager.Model;
using SyneLin.TemplateFileManager.Service;
using SyneLin.TemplateFileManager.Service.DataContract;
using SyneLin.TemplateFileManagerUI;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using GALVENO.ServicesPresentation;
using CommonLibraryEnums = CI.LibrariesPresentation.LibraryEnums;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.Controls;
using System.Xml.Linq;
using CI.Report.BaseTypes;
using System.IO;
using SyneLin.Templates;
using CI.StructuralElements;
using GALVENO.UI.Common.Helpers;
using GALVENO.UI.ResultsServices;
using CI.XmlSerialazible;
using CI.CommonUI;
using CI.DataModel.Misc;
using CI.Report.BaseTypes.Prestress;

// Use alias for namespaces with same name spaces and type names
using Prestress = GALVENO.StructModel.Structure.Prestress;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, GALVENO.UI.Common.IServiceViewModel
    {
        /// <summary>
        /// Update tendon points table.
        /// </summary>
        internal void UpdateTendonPointsTable()
        {
            // Only a bonded tendon whose source geometry is made of the two XY and XZ polygons can
            // be edited in the table; any other actual tendon, or a missing one, leaves the method
            // with no effect.
            if (Tendons == null || Tendons.ActualTendon == null)
                return;

            BondedTendonViewModel bondedTendon = Tendons.ActualTendon as BondedTendonViewModel;
            if (bondedTendon == null)
                return;

            TendonSourceGeometry2DPolygonsViewModel sourceGeometry = bondedTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel;
            if (sourceGeometry == null)
                return;

            IList<System.Windows.Point> pointsY = sourceGeometry.PolygonXY.ListPoint;
            IList<System.Windows.Point> pointsZ = sourceGeometry.PolygonXZ.ListPoint;

            if (pointsY == null || pointsZ == null)
                return;

            // The table starts from the current point lists and from the vertical distance of the
            // first point of each polygon, and the dialog edits this object in place.
            PointsTableViewModel pointsTable = new PointsTableViewModel();
            pointsTable.IsNew = false;
            pointsTable.PointsY = pointsY;
            pointsTable.PointsZ = pointsZ;
            pointsTable.VerticalDistanceY = sourceGeometry.PolygonXY.First().VerticalDistance;
            pointsTable.VerticalDistanceZ = sourceGeometry.PolygonXZ.First().VerticalDistance;

            // The dialog is modal; a false result ends the method here and the geometry keeps its
            // old points.
            Window propEditDialog = new PropEditDialog(Project.ContainerStorage, this.container, pointsTable, false, null, this.MainWindow);
            propEditDialog.ShowDialog();

            if (propEditDialog.DialogResult == false)
                return;

            // The edit is dropped only when neither projection keeps at least two points; one
            // usable projection is enough, because the other one is padded to the same length
            // below.
            if ((pointsTable.PointsY == null || pointsTable.PointsY.Count < 2) && (pointsTable.PointsZ == null || pointsTable.PointsZ.Count < 2))
                return;

            // Both lists are sorted by X, and a null list becomes an empty one so that the length
            // and padding steps can still run on it.
            List<System.Windows.Point> pointsYSorted = (pointsTable.PointsY ?? new List<System.Windows.Point>()).OrderBy(p => p.X).ToList();
            List<System.Windows.Point> pointsZSorted = (pointsTable.PointsZ ?? new List<System.Windows.Point>()).OrderBy(p => p.X).ToList();

            // Each length is the X distance between the first and last sorted point, and stays
            // zero for a list with fewer than two points.
            double lengthY = 0;
            double lengthZ = 0;
            if (pointsYSorted.Count() > 1)
                lengthY = pointsYSorted.Last().X - pointsYSorted.First().X; 
            if (pointsZSorted.Count() > 1)
                lengthZ = pointsZSorted.Last().X - pointsZSorted.First().X;

            // The shorter projection gets one extra point at the ordinate of its last point, so
            // that both projections end at the same length. Example: Y points at X 0 and 10 and Z
            // points at X 0 and 12 give lengthY 10 and lengthZ 12, so delta is 2 and (12, lastY)
            // is appended to the Y list.
            if (lengthY.IsLesser(lengthZ, 1e-6))
            {
                // An empty list gets an origin point first, so an empty Y projection padded
                // against a Z length of 12 becomes (0,0) and (12,0).
                if (!pointsYSorted.Any())
                    pointsYSorted.Add(new System.Windows.Point(0, 0));

                double delta = lengthZ - lengthY;
                System.Windows.Point lastPoint = pointsYSorted.Last();
                pointsYSorted.Add(new System.Windows.Point(lastPoint.X + delta, lastPoint.Y));
            }

            // This is the mirror of the step above for a shorter Z projection; at most one of the
            // two branches applies, since each needs its own length to be the smaller one.
            if (lengthZ.IsLesser(lengthY, 1e-6))
            {
                if (!pointsZSorted.Any())
                    pointsZSorted.Add(new System.Windows.Point(0, 0));

                double delta = lengthY - lengthZ;
                System.Windows.Point lastPoint = pointsZSorted.Last();
                pointsZSorted.Add(new System.Windows.Point(lastPoint.X + delta, lastPoint.Y));
            }

            IPolygon2D polygonY = new Polygon2D(pointsYSorted);
            IPolygon2D polygonZ = new Polygon2D(pointsZSorted);

            // Both projections must start at the same X within 1e-6; if they do not, the edited
            // points are discarded and the old geometry stays in place.
            if(!polygonY.First().X.IsEqual(polygonZ.First().X, 1e-6))
            {
                return;
            }

            // The wrapper is detached from this view model, then the model polygons behind it are
            // rebuilt from the sorted points and the edited vertical distances, and it is reset
            // and reattached, in that order.
            sourceGeometry.DisconnectFromMainVM(this);

            (sourceGeometry.SourceGeometry as ITendonSourceGeometry2DPolygons).PolygonXY.CreateFromPolygon(polygonY, pointsTable.VerticalDistanceY);
            (sourceGeometry.SourceGeometry as ITendonSourceGeometry2DPolygons).PolygonXZ.CreateFromPolygon(polygonZ, pointsTable.VerticalDistanceZ);

            sourceGeometry.Reset(true);

            sourceGeometry.ConnectToMainVM(this);
        }

        /// <summary>
        /// Actualize operation with accurate tendons.
        /// </summary>
        private void RefreshRibbonAccTendons()
        {
            // When pretensioned tendons are shown and bonded tendons are collapsed, an XZ points
            // dimension type is switched to XY. The availability property below is re-announced
            // whenever Tendons exists.
            if (Tendons != null)
            {
                if (Tendons.PretensionedTendons != null && Tendons.VisibilityPretensionedTendons == Visibility.Visible)
                {
                    if (Tendons.VisibilityBondedTendons == Visibility.Collapsed)
                    {
                        if (PresentationSettings.UncoiledView.TendonPointsDimType == TendonPointsDimType.XZ)
                            PresentationSettings.UncoiledView.TendonPointsDimType = TendonPointsDimType.XY;
                    }
                }

                OnPropertyChanged("AvailableTendonPointsDimTypeGridYZ");
            }
        }

        /// <summary>
        /// This is true when bonded tendons are visible or pretensioned tendons are collapsed, and
        /// false while Tendons is null.
        /// </summary>
        public bool AvailableTendonPointsDimTypeGridYZ
        {
            get { return Tendons != null && (Tendons.VisibilityBondedTendons == Visibility.Visible || Tendons.VisibilityPretensionedTendons == Visibility.Collapsed); }
        }

        /// <summary>
        /// Leads downlading template of tendon from the template repository.
        /// </summary>
        internal void CreateTendonFromTemplate()
        {
            // Nothing happens without an actual design member, because the span count used to
            // filter the templates comes from its members.
            if (DesignMembers == null || DesignMembers.ActualDesignMember == null)
                return;

            IList<double> spanLenghts = new List<double>();
            IEnumerable<CI.DataModel.IModelItem> memberAllocation = DesignMembers.ActualDesignMember.DesignMember.Members;
            IConstructionStage constructionStage = null;

            // In a load case context, the members and stage come from the active load case part.
            // Otherwise the design member's own members are used, with the last construction stage
            // by time when the structure is staged, or with no stage.
            if (DesignMembers.ActualDesignMember.IsLoadCaseContext && DesignMembers.ActualDesignMember.ActualLoadCasePartContext != null)
            {
                memberAllocation = DesignMembers.ActualDesignMember.ActualLoadCasePartContext.Members;
                constructionStage = DesignMembers.ActualDesignMember.ActualLoadCasePartContext.StageContext.Stage;
            }
            else
            {
                bool isStaged = false;
                if (StructuralModelTools.ConstructionStageTools.IsStructureStaged(project.StructuralModel, out isStaged))
                {
                    IEnumerable<IConstructionStage> cStages = StructuralModelTools.ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
                    if (cStages != null)
                        constructionStage = cStages.LastOrDefault();
                }
            }

            // Spans are taken in the XZ projection and corrected before their lengths are
            // collected; only the number of lengths goes into the request.
            IList<BeamSpan> spans = BeamDecomposer.GetSpans(memberAllocation.OfType<IMember1D>().ToList(), CI.Geometry2D.Projection2D.XZ, project.StructuralModel, constructionStage);
            TendonOperation.CorrectSpans(spans); 
            foreach (var span in spans)
            {
                spanLenghts.Add(span.GetLength());
            }

            SyneLin.TemplateFileManagerUI.TemplateFileManagerUI templateFileManagerUI = new SyneLin.TemplateFileManagerUI.TemplateFileManagerUI();

            SyneLin.TemplateFileManager.Service.DataContract.TemplateRequest templateRequest = new SyneLin.TemplateFileManager.Service.DataContract.TemplateRequest();

            // Three spans give the keyword SPANS_3; combined with AND with the two fixed keywords,
            // it has to match the tags that SaveTendonAsTemplate writes into the manifest.
            string spansKeyWord = string.Format("SPANS_{0}", spanLenghts.Count());
            string tm = "POST";
            templateRequest.AddKeyword(SyneLin.Templates.TemplateRequestOperator.AND, "TendonGeometryTemplate");
            templateRequest.AddKeyword(SyneLin.Templates.TemplateRequestOperator.AND, tm);
            templateRequest.AddKeyword(SyneLin.Templates.TemplateRequestOperator.AND, spansKeyWord);
            // SelectTemplate shows the repository picker over the main window; a null record means
            // nothing was chosen, and the method ends without changes.
            IIndexRecord selectedTemplate = templateFileManagerUI.SelectTemplate((System.Windows.Window)MainWindow, templateRequest);
            string filePath = null;
            if (selectedTemplate != null)
            {
                // The record's file name is relative to the repository root directory.
                filePath = System.IO.Path.Combine(SyneLin.TemplateFileManager.Service.TemplateFilesManager.Instance.GetRootDirectory(), selectedTemplate.FileName);

                {

                    // The previous cursor is kept so that each normal exit below can restore it
                    // after the wait cursor.
                    var defaultCursor = Mouse.OverrideCursor;
                    Mouse.OverrideCursor = Cursors.Wait;
                    using (StreamReader streamReader = new StreamReader(filePath))
                    {
                        // The template XML is parsed from the file path and passed to the importer
                        // together with the active stage context, or with null outside a load case
                        // part context.
                        XElement trendonTemplate = XElement.Load(filePath);
                        IList<ITendon> tendons = TendonOperation.ImportTendonFromTemplate(this.Project, ActualDesignMember, DesignMembers.ActualDesignMember.ActualLoadCasePartContext != null ? DesignMembers.ActualDesignMember.ActualLoadCasePartContext.StageContext : null, trendonTemplate);
                        // An empty or null import restores the cursor and ends the method without
                        // touching the model.
                        if (tendons == null || !tendons.Any())
                        {
                            Mouse.OverrideCursor = defaultCursor;
                            return;
                        }

                        bool havePT = false;
                        bool haveBT = false;
                        ITendon lastSelectedTendon = null;
                        // Tendons are added in list order. The container refreshes, the
                        // notification of the design member, the commit and the command
                        // re-evaluation run once for the whole import, not for each tendon.
                        for (int i = 0; i < tendons.Count; i++)
                        {
                            ITendon tendon = tendons.ElementAt(i);
                            // A null entry stops the import. If tendons came before it, the
                            // pending refreshes and the commit run and the loop breaks, so the 3D
                            // scene update still follows. If it is the first entry, the method
                            // returns at once without redrawing the views.
                            if (tendon == null)
                            {
                                if (havePT || haveBT)
                                {
                                    if (haveBT)
                                        project.ContainerStorage.GetContainer<IBondedTendon>().Refresh();
                                    if (havePT)
                                        project.ContainerStorage.GetContainer<IPretensionedTendon>().Refresh();
                                    designMembersViewModel.ActualDesignMember.DataChanged(null);
                                    ActualTendon = lastSelectedTendon;
                                    this.project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Refresh();
                                    this.project.StructuralModel.Commit();
                                    TendonCommand.RaiseCanExecuteChanged();
                                    break;
                                }

                                availableMainRefresh = true;
                                Mouse.OverrideCursor = defaultCursor;
                                return;
                            }

                            // Only bonded tendons and pretensioned tendon groups are accepted; any
                            // other type throws and stops the import at that entry.
                            if (tendon is IBondedTendon)
                                haveBT = true;
                            else if (tendon is IPretensionedTendonGroup)
                                havePT = true;
                            else
                                throw new NotImplementedException("Unexpected tendon type");

                            lastSelectedTendon = tendon;

                            // Each tendon gets a view model built from the structural model, the
                            // modeler and the material mapping, and it is connected to this view
                            // model before it is added to the list.
                            TendonViewModel tendonViewModel = TendonViewModel.CreateTendonViewModel(this.project.StructuralModel, tendon, this.project.Modeler, GetMatMprlToProjectControl());
                            tendonViewModel.SourceGeometry.ConnectToMainVM(this);
                            Tendons.AddNewTendon(tendonViewModel);
                            // On the last entry, only the containers for the tendon kinds actually
                            // imported are refreshed. The design member is then notified and the
                            // new tendon becomes the actual one before the geometry container
                            // refresh and the commit.
                            if (i + 1 == tendons.Count)
                            {
                                if (haveBT)
                                    project.ContainerStorage.GetContainer<IBondedTendon>().Refresh();
                                if (havePT)
                                    project.ContainerStorage.GetContainer<IPretensionedTendon>().Refresh();

                                designMembersViewModel.ActualDesignMember.DataChanged(null);

                                ActualTendon = tendon;

                                this.project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Refresh();

                                this.project.StructuralModel.Commit();

                                TendonCommand.RaiseCanExecuteChanged();
                            }
                        }

                        // In the 3D view each non-null tendon is added to the scene. If the last
                        // entry is non-null, the actual tendon is then coloured with the palette
                        // geometry colour for operational mode, and the viewport is invalidated
                        // once at the end.
                        var view = this.regionManager.Regions["MainRegion"].GetView("View3D");
                        if (view != null)
                        {
                            SceneControl3D view3d = view as SceneControl3D;
                            for (int i = 0; i < tendons.Count; i++)
                            {
                                ITendon tendon = tendons.ElementAt(i);
                                if (tendon != null)
                                {
                                    AddTendonIntoScene(view3d.ViewPort, tendon, false);
                                    if (i + 1 == tendons.Count)
                                        SetTendonColor(ViewMode.Operational, ActualTendon, GetMemberColor(PaletteSettingItem.Geometry, Color.FromArgb(255, 0, 0, 255)));
                                }
                            }
                            view3d.ViewPort.Invalidate();
                        }
                    }

                    // The main refresh flag is set before RefreshInfo and UpdateView redraw the
                    // designer.
                    availableMainRefresh = true;
                    RefreshInfo();
                    UpdateView(null);
                    Mouse.OverrideCursor = defaultCursor;

                }
            }
        }

        /// <summary>
        /// Writes the actual tendon as a template into the temporary directory and registers it
        /// with the repository. The template is an XML file with the exported tendon and the span
        /// lengths, a PNG thumbnail of its XY and XZ uncoiled views, and a manifest tagged with the
        /// keywords that CreateTendonFromTemplate searches for. Nothing is saved without an actual
        /// tendon.
        /// </summary>
        internal void SaveTendonAsTemplate()
        {
            if (Tendons == null || Tendons.ActualTendon == null)
                return;

            // Characters that cannot appear in a file name become '-', and the first eight
            // characters of a new GUID keep names distinct. For example, a tendon named T:1*A
            // gives TendonTemplate_T-1-A_ followed by those eight characters.
            string dir = GetTmpDir();
            string templateName = Tendons.ActualTendon.Name;
            templateName = templateName.Replace(':', '-');
            templateName = templateName.Replace('\\', '-');
            templateName = templateName.Replace('*', '-');
            templateName = templateName.Replace('?', '-');
            foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
                templateName = templateName.Replace(invalidChar, '-');
            templateName = String.Format("TendonTemplate_{0}_{1}", templateName, Guid.NewGuid().ToString().Substring(0, 8));

            IList<double> spanLenghts = new List<double>();
            IEnumerable<CI.DataModel.IModelItem> memberAllocation = DesignMembers.ActualDesignMember.DesignMember.Members;
            IConstructionStage constructionStage = null;

            // In a load case context the tendon's own allocation supplies the members, and the
            // stage is the active part's stage, or null when no part is active.
            if (DesignMembers != null && DesignMembers.ActualDesignMember != null && DesignMembers.ActualDesignMember.IsLoadCaseContext)
            {
                memberAllocation = (Tendons.ActualTendon.Tendon as ITendonSolverData).Allocation;
                constructionStage = DesignMembers.ActualDesignMember.ActualLoadCasePartContext != null ? DesignMembers.ActualDesignMember.ActualLoadCasePartContext.StageContext.Stage : null;
            }
            else
            {
                bool isStaged = false;
                if (StructuralModelTools.ConstructionStageTools.IsStructureStaged(project.StructuralModel, out isStaged))
                {
                    IEnumerable<IConstructionStage> cStages = StructuralModelTools.ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
                    if (cStages != null)
                        constructionStage = cStages.LastOrDefault();
                }
            }

            // Spans are built and corrected the same way as on import, so the SPANS_n keyword
            // written here uses the same kind of count that the import request uses.
            IList<BeamSpan> spans = BeamDecomposer.GetSpans(memberAllocation.OfType<IMember1D>().ToList(), CI.Geometry2D.Projection2D.XZ, project.StructuralModel, constructionStage);
            TendonOperation.CorrectSpans(spans); 
            foreach (var span in spans)
            {
                spanLenghts.Add(span.GetLength());
            }

            // The XML file has a TendonTemplate root that wraps the navigator export of this
            // single tendon, followed by the span info, and it is written as plain text. Its file
            // name shares its stem with the thumbnail and the manifest.
            string templateFileXML = System.IO.Path.Combine(dir, String.Format("{0}.xml", templateName));
            string tendonNavigator = TendonOperation.ExportTendonToNav(new List<ITendon>() { Tendons.ActualTendon.Tendon });
            string spanInfo = TendonOperation.CreateSpanInfo(spanLenghts);

            String text = String.Empty;
            text = "<TendonTemplate>\r\n";
            text = text + tendonNavigator;
            text = text + spanInfo;
            text = text + "</TendonTemplate>\r\n";

            System.IO.File.WriteAllText(templateFileXML, text);

            // The thumbnail and the manifest are produced only after the XML file exists on disk.
            if (System.IO.File.Exists(templateFileXML))
            {
                Scene2D scene = new Scene2D();
                UncoiledViewSetting uncViewSettings = new UncoiledViewSetting(false, false, false, false, false);

                double staticScale;
                System.Windows.Media.Matrix sceneTransform;
                int errorShapesCount;

                double axCs = 1;

                // The scale maps the total span length to 400 drawing units; for example, spans of
                // 20 and 30 give 400 / 50 = 8.
                staticScale = 400 / spanLenghts.Sum();

                IConstructionStage constructionStageYZ = null;
                // The stage for the views is the first part context of the prestressed load case
                // context whose post-tensioned or pretensioned load case is the tendon's load
                // case; without a match it stays null.
                if (DesignMembers != null && DesignMembers.ActualDesignMember != null && DesignMembers.ActualDesignMember.IsLoadCaseContext)
                {
                    foreach (DesignMemberLoadCaseContextVM dmLCCont in DesignMembers.ActualDesignMember.PrestressedLoadCasesContext)
                    {
                        if (dmLCCont.PosttensionedLC == Tendons.ActualTendon.Tendon.LoadCase || dmLCCont.PretensionedLC == Tendons.ActualTendon.Tendon.LoadCase)
                        {
                            DesignMemberLoadCasePartContextVM firstContext = dmLCCont.Contexts.FirstOrDefault();
                            if (firstContext == null)
                                break;
                            constructionStageYZ = firstContext.Stage;
                            break;
                        }
                    }
                }

                // The XY views are stacked vertically at a spacing of -0.001 into one scene, and
                // the XZ views are then stacked the same way; the second call overwrites the out
                // transform and error count.
                IList<Scene2D> sceneXYs = SimpleUncoiledViewPlaneScenes(DesignMembers.ActualDesignMember.DesignMember, memberAllocation.OfType<IMember1D>(), Tendons.ActualTendon.Tendon,
                    this.Project, Projection2D.XY, axCs, staticScale, uncViewSettings, this.PresentationSettings, constructionStageYZ, out sceneTransform, out errorShapesCount);
                double distance = -0.001;
                Scene2D sceneXY = new Scene2D();
                sceneXY.AddBlockInsertStack(sceneXYs, 0.0, new System.Windows.Point(), distance, Scene2D.BlockInsertStack.Orientation.VERTICAL);

                IList<Scene2D> sceneXZs = SimpleUncoiledViewPlaneScenes(DesignMembers.ActualDesignMember.DesignMember, memberAllocation.OfType<IMember1D>(), Tendons.ActualTendon.Tendon,
                    this.Project, Projection2D.XZ, 1, staticScale, uncViewSettings, this.PresentationSettings, constructionStageYZ, out sceneTransform, out errorShapesCount);
                Scene2D sceneXZ = new Scene2D();
                sceneXZ.AddBlockInsertStack(sceneXZs, 0.0, new System.Windows.Point(), distance, Scene2D.BlockInsertStack.Orientation.VERTICAL);

                // XZ is added to the list before XY, so the final stack places the two projections
                // in that order at a spacing of -0.005.
                IList<Scene2D> shemaScenes = new List<Scene2D>();
                if (sceneXZ != null)
                {
                    shemaScenes.Add(sceneXZ);
                }
                if (sceneXY != null)
                {
                    shemaScenes.Add(sceneXY);
                }

                if (shemaScenes.Any())
                {
                    distance = -0.005;
                    scene.AddBlockInsertStack(shemaScenes, 0.0, new System.Windows.Point(), distance, Scene2D.BlockInsertStack.Orientation.VERTICAL);
                }

                // The thumbnail is a 450 by 250 PNG saved next to the XML file.
                string thumbnailFileName = System.IO.Path.Combine(dir, String.Format("{0}.png", templateName));
                CreateThumbnailFile(scene, thumbnailFileName, 450f, 250f);

                // The manifest refers to both files by full path and carries the same three
                // keywords that the import request combines with AND.
                TemplateFileManifest manifest = new TemplateFileManifest();

                manifest.Description = "Tendon geometry";
                manifest.Name = Tendons.ActualTendon.Name;
                manifest.TemplateFileName = templateFileXML;
                manifest.ThumbnailFileName = thumbnailFileName;

                string spansKeyWord = String.Format("SPANS_{0}", spanLenghts.Count());
                manifest.TaggedAttributes.Add(new SyneLin.Templates.TaggedAttribute()
                {
                    Tag = "KeyWord",
                    Value = "TendonGeometryTemplate"
                });

                manifest.TaggedAttributes.Add(new SyneLin.Templates.TaggedAttribute()
                {
                    Tag = "KeyWord",
                    Value = "POST"
                });

                manifest.TaggedAttributes.Add(new SyneLin.Templates.TaggedAttribute()
                {
                    Tag = "KeyWord",
                    Value = spansKeyWord
                });

                // The manifest is serialized as UTF-16 XML, and the writer is closed before the
                // file is handed to the repository.
                XmlSerializer mySerializer = new XmlSerializer(typeof(SyneLin.Templates.TemplateFileManifest));
                string templateFileManifest = System.IO.Path.Combine(dir, String.Format("{0}.manifest", templateName));
                TextWriter textWriter = new StreamWriter(templateFileManifest, false, System.Text.Encoding.Unicode);
                mySerializer.Serialize(textWriter, manifest);
                textWriter.Close();

                // AddTemplateFile receives the tree item chosen last time and returns the one to
                // remember for the next save.
                SyneLin.TemplateFileManagerUI.TemplateFileManagerUI templateFileManagerUI = new SyneLin.TemplateFileManagerUI.TemplateFileManagerUI();
                lastSelectedTFMTreeItemID = templateFileManagerUI.AddTemplateFile(MainWindow, templateFileManifest, lastSelectedTFMTreeItemID);
            }
        }
       

        /// <summary>
        /// Renders the scene to a PNG of the given size in memory and copies it into the file,
        /// returning true on success and false on any exception. The stream is rewound first
        /// because CopyTo copies from the current position onward.
        /// </summary>
        private bool CreateThumbnailFile(Scene2D scene, string thumbnailFileName, double width, double height)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                PngFromScene2D.Go(scene, null, WpfPresenterScene2D.StatusCoordShape.NONE, width, height, ms);

                ms.Position = 0;
                using (FileStream file = File.Create(thumbnailFileName))
                {
                    ms.CopyTo(file);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Opens one dialog for all selected bonded tendons and, on confirmation, writes the edited
        /// values back, marks each tendon modified, commits the model once, updates every grid row
        /// and redraws. The detail view model receives true when the design member is not valid for
        /// calculation. The main refresh flag stays cleared for the whole write-back and is set
        /// again before the redraw.
        /// </summary>
        private void DetailSelectedBondedTendons()
        {
            List<BondedTendonViewModel> selectedTendons = Tendons.SelectedBondedTendons.OfType<BondedTendonViewModel>().ToList();
            if (selectedTendons.Any())
            {
                var multiBondedTendonDetailViewModel = new MultiBondedTendonDetailViewModel(project, GetMatMprlToProjectControl());
                

                multiBondedTendonDetailViewModel.SetDataFromSelectedTendons(selectedTendons, !DesignMembers.ActualDesignMember.IsValidForCalculation);

                var container = this.MainWindow;

                // The presenter gets the library controller resolved from the Unity container and
                // gets the multi-tendon view model as its data context before the dialog opens.
                var libraryController = Unity.UnityContainerExtensions.Resolve<GALVENO.StructModel.Libraries.ILibraryController>(this.UnityContainer);
                var multiBondedTendonDetailPresenter = new MultiBondedTendonPresenter();
                multiBondedTendonDetailPresenter.LibraryController = libraryController;
                multiBondedTendonDetailPresenter.DataContext = multiBondedTendonDetailViewModel;

                Window propEditDialog = new PropEditDialog(this.project.ContainerStorage, this.UnityContainer, multiBondedTendonDetailPresenter, null,container);
                propEditDialog.ShowDialog();
                if (propEditDialog.DialogResult.Value)
                {
                    availableMainRefresh = false;
                    IEnumerable<BondedTendonViewModel> modifiedTendons = multiBondedTendonDetailViewModel.GetDataToTendons();

                    // All tendons are marked modified before the single Commit, and the grid
                    // notifications run only after that commit.
                    foreach (BondedTendonViewModel tendon in modifiedTendons)
                    {
                        tendon.Tendon.Modify();
                    }
                    this.project.StructuralModel.Commit();

                    foreach (BondedTendonViewModel tendon in modifiedTendons)
                    {
                        tendon.NotifyAllDataForGrid();
                    }

                    availableMainRefresh = true;
                    RefreshInfo();
                    UpdateView(null);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as the bonded case, applied to the selected pretensioned tendon
        /// groups with their own detail view model and presenter.
        /// </summary>
        private void DetailSelectedPretensionedTendons()
        {
            List<PretensionedTendonGroupViewModel> selectedTendons = Tendons.SelectedPretensionedTendons.OfType<PretensionedTendonGroupViewModel>().ToList();
            if (selectedTendons.Any())
            {
                var multiPretensionedTendonDetailViewModel = new MultiPretensionedTendonDetailViewModel(project, GetMatMprlToProjectControl());


                multiPretensionedTendonDetailViewModel.SetDataFromSelectedTendons(selectedTendons, !DesignMembers.ActualDesignMember.IsValidForCalculation);

                var container = this.MainWindow;

                var libraryController = Unity.UnityContainerExtensions.Resolve<GALVENO.StructModel.Libraries.ILibraryController>(this.UnityContainer);
                var multiPretensionedTendonDetailPresenter = new MultiPretensionedTendonPresenter();
                multiPretensionedTendonDetailPresenter.LibraryController = libraryController;
                multiPretensionedTendonDetailPresenter.DataContext = multiPretensionedTendonDetailViewModel;

                Window propEditDialog = new PropEditDialog(this.project.ContainerStorage, this.UnityContainer, multiPretensionedTendonDetailPresenter, null, container);
                propEditDialog.ShowDialog();
                if (propEditDialog.DialogResult.Value)
                {
                    availableMainRefresh = false;
                    IEnumerable<PretensionedTendonGroupViewModel> modifiedTendons = multiPretensionedTendonDetailViewModel.GetDataToTendons();

                    foreach (PretensionedTendonGroupViewModel tendon in modifiedTendons)
                    {
                        tendon.Tendon.Modify();
                    }
                    this.project.StructuralModel.Commit();

                    foreach (PretensionedTendonGroupViewModel tendon in modifiedTendons)
                    {
                        tendon.NotifyAllDataForGrid();
                    }

                    availableMainRefresh = true;
                    RefreshInfo();
                    UpdateView(null);
                }
            }
        }

        /// <summary>
        /// Exposes the flag that the bulk edits clear during write-back and that is set again
        /// before each redraw.
        /// </summary>
        internal bool AvailableMainRefresh
        {
            get
            {
                return availableMainRefresh;
            }
        }

        /// <summary>
        /// Resets the dragging flag.
        /// </summary>
        private void ViewMain2DConstructor()
        {
            draging = false;
        }

        /// <summary>
        /// Assigning a different axis redraws the view, while assigning the current value does
        /// nothing.
        /// </summary>
        public Axis LoadAxis
        {
            get
            {
                return loadAxis;
            }
            set
            {
                if (loadAxis != value)
                {
                    loadAxis = value;
                    UpdateView(null);
                }
            }
        }


        /// <summary>
        /// Looks up the View2D view in the main region and expects it to be a SceneControl2D. It
        /// subscribes the hit, drag-end and mouse-sleep handlers to its presenter scene; each call
        /// adds them again, so an event runs its handler once per call made.
        /// </summary>
        private void AttachOnHitMouseInScene()
        {
            var view2d = this.regionManager.Regions["MainRegion"].GetView("View2D");
            SceneControl2D sceneControl2D = view2d as SceneControl2D;

            sceneControl2D.PresenterScene.OnHitMouse += OnHitMouseInScene;
            sceneControl2D.PresenterScene.OnDragEnd += OnDragEndInScene;
            sceneControl2D.PresenterScene.OnMouseSleep += OnMouseSleepInScene;
        }
    }
}
