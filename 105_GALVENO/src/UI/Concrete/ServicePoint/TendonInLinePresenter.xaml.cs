/*
 * Hosts a grid of tendon rows from a TendonCreatorInLayerCollection and keeps two 2D scenes in
 * step with it: the cross-section with every row's tendons and ducts, and the inclinations of the
 * selected row. Each grid or check-box event that changes a row writes the value into the row and
 * calls RewriteScene. RewriteScene rebuilds throwaway duct and tendon layers from each row, places
 * them in the section and gathers non-conformity messages, then calls RewriteSceneIncl. Rows can
 * be replaced from a text or XML file; if any line fails to parse, the previous rows are put back.
 * Point coordinates are absolute or relative to a chosen outline vertex, and TransformPoint
 * resolves them from the combo index.
 */
using CI.ControlLibraryWpf;
using GALVENO.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common;
using CI.Utils;
using Microsoft.Win32;
using CI.Common.UnitConverters;
using System.Xml.Linq;
using System.Windows.Data;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.Services.Concrete.ReinforcedSection.Services;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for TendonInLinePresenter.xaml
    /// </summary>
    public partial class TendonInLinePresenter : ObjectPresentationControl
    {
        /// <summary>
        /// Main drawing for the section view, cleared and refilled on every RewriteScene.
        /// </summary>
        private Scene2D scene = new Scene2D();
        /// <summary>
        /// Inclination drawing; RewriteScene declares a local of the same name, so only
        /// RewriteSceneIncl uses this field.
        /// </summary>
        private Scene2D sceneIncl = new Scene2D();

        /// <summary>
        /// One presenter setup is shared by the section drawing, the vertex labels and the
        /// inclination drawing, so its LcsRotation is copied from the data context before each
        /// redraw.
        /// </summary>
        private SetupPresenter setupPresent;

        ReinfSectDrawingSetup drawingSetup;

        IDimLinesSetting barDimLineSetting;

        /// <summary>
        /// Last selected indices of the begin and end input-type combo boxes, compared with the
        /// current row before a redraw is triggered.
        /// </summary>
        int actTypeBegin, actTypeEnd;

        /// <summary>
        /// Both scene controls are put into the bar-position editing mode, and the vertex labels
        /// are set to mark section edges.
        /// </summary>
        public TendonInLinePresenter()
        {

            InitializeComponent();

            sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.EditBarsPosition;
            sceneControlIncl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.EditBarsPosition;


            setupPresent = new SetupPresenter { LableConcretePointsInReinfSection = DepictConcretePoint.Edges };

            drawingSetup = new ReinfSectDrawingSetup();

            barDimLineSetting = new DimLinesSetting { Standard = true };
        }

        /// <summary>
        /// Runs once the control is loaded: it gives every row a material and combo lists, selects
        /// a row and draws. It expects the DataContext to be a TendonCreatorInLayerCollection and
        /// dereferences it without a null check.
        /// </summary>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            var dataContext = DataContext as TendonCreatorInLayerCollection;

            var items = GetComboItems();

            foreach (var layer in dataContext.Layers)
            {
                // Rows without their own material take the collection's tendon material.
                if (layer.TendonMaterial == null) layer.TendonMaterial = dataContext.TendonMaterial;
                // Lists are filled only when both are empty; a row with just one empty list is
                // filled later by Grid_LoadingRow. Index 0 means absolute coordinates.
                if (layer.TypeInputBegin.Count < 1 && layer.TypeInputEnd.Count < 1)
                {
                    foreach (var item in items)
                    {
                        layer.TypeInputBegin.Add(item);
                        layer.TypeInputEnd.Add(item);
                    }
                    layer.TypeInputBeginInx = 0;
                    layer.TypeInputEndInx = 0;
                }
            }

            // With no selection, the first row is selected so that RewriteScene has a row to
            // highlight. An empty list gives a null selection.
            if (grid.SelectedIndex < 0 || (grid.SelectedItem == null && dataContext.Layers != null && dataContext.Layers.Count > 0))
            {
                grid.SelectedItem = dataContext.Layers.FirstOrDefault();
            }
            RewriteScene();
        }


        /// <summary>
        /// Rebuilds the section scene from scratch. The section outline comes first, then each
        /// row's duct and tendon layers are positioned and drawn, with the selected row in red.
        /// Dimension lines are added for that row, and the side scenes are laid out around the
        /// section. Non-conformity texts go to the status bar, and at the end the inclination view
        /// is redrawn as well.
        /// </summary>
        private void RewriteScene()
        {
            scene.ClearItems();
            // sceneCull is the central drawing. The four side scenes stay null unless
            // DrawBarsLayerDimensionLines creates them through its ref parameters.
            Scene2D sceneCull = new Scene2D();
            Scene2D sceneIncl = null;
            Scene2D sceneScheme = null;
            Scene2D scenequality = null;
            Scene2D sceneBottom = null;

            TendonCreatorInLayerCollection rsObj = DataContext as TendonCreatorInLayerCollection;
            setupPresent.CssPresenterSetup.LcsRotation = rsObj.LcsRotation;
            drawingSetup.LcsRotation = rsObj.LcsRotation;

            if (rsObj.ReinfSection != null)
            {
                // The cross-section and optional vertex numbers are drawn only when a reinforced
                // section exists; tendons are still built and drawn without it.
                UI.Presentation2D.CrossSectionPresenter.PresentCrossSectionInDlg(rsObj.ReinfSection.CrossSection, sceneCull, setupPresent.CssPresenterSetup);
                if (rsObj.DrawComponentEdgeNumbers)
                {
                    ReinfSectionBaseObjectPresenter.LabelCssVertexes(rsObj.ReinfSection.CrossSection, sceneCull, -0.004, rsObj.LcsRotation, setupPresent);
                }
            }

            string errorMess = string.Empty;
            // Selection is read once, so that every row in the loop is compared with the same
            // selected item.
            var selectedIndex = grid.SelectedIndex;
            var selectedItem = grid.SelectedItem;

            foreach (var bar in rsObj.Layers)
            {
                // Layers are rebuilt from the row data on each redraw; a row with fewer than one
                // tendon gets null, and a row without a duct gets a null duct layer, so either is
                // skipped.
                ReinfBarsGroupBase newLayer = CreateNewTendonLayer(bar);
                ReinfBarsGroupBase newDuctLayer = CreateNewTendonDuctLayer(bar);
              
                // One collector per row is shared by the duct and tendon position updates, so each
                // row's messages can be labelled with its number. It is null when there is no
                // concrete setup, so no messages are gathered.
                INonConformityInSection nonConfOneLayer = rsObj.ConcSetup != null ? new NonConformityInSection() : null;

                // The duct is drawn in black on a light fill, and only if its bars could be
                // positioned. It is added before the tendon layer of the same row.
                if (newDuctLayer != null && newDuctLayer.UpdateBarsPositions(rsObj.ReinfSection, false, rsObj.ConcSetup, nonConfOneLayer))
                {
                    string mess = string.Empty;
                    sceneCull.AddBlockInsert(ReinfSectionPresenter.PresentLongReinfLayer(rsObj.ReinfSection, newDuctLayer, drawingSetup, Colors.Black, Colors.WhiteSmoke, false, ref mess, false), 1, 0, new Point());
                }

                if (newLayer != null && newLayer.UpdateBarsPositions(rsObj.ReinfSection, false, rsObj.ConcSetup, nonConfOneLayer))
                {
                    // Tendons with a duct are medium blue, the others blue. The selected row
                    // overrides both with red.
                    var actColor = bar.AddDuct == true ? Colors.MediumBlue : Colors.Blue;
                    if (selectedIndex >= 0 && selectedIndex < rsObj.Layers.Count && selectedItem != null && bar.Equals(selectedItem))
                    {
                        actColor = Colors.Red;
                        if (rsObj.DrawActLayerDimLines)
                        {
                            // Dimension lines are drawn only for the selected row and only when
                            // DrawActLayerDimLines is set; they may also create the side scenes.
                            ReinfSectionPresenter.DrawBarsLayerDimensionLines(rsObj.ReinfSection, newLayer, sceneCull, setupPresent.CssPresenterSetup.DimensionSetup, barDimLineSetting, rsObj.LcsRotation, ref sceneIncl, ref sceneScheme, ref scenequality, ref sceneBottom);

                        }
                    }
                    string mess = string.Empty;
                    sceneCull.AddBlockInsert(ReinfSectionPresenter.PresentLongReinfLayer(rsObj.ReinfSection, newLayer, drawingSetup, actColor, false, ref mess, false), 1, 0, new Point());
                }

                if (nonConfOneLayer != null && nonConfOneLayer.Items.Count > 0)
                {
                    foreach (var act in nonConfOneLayer.Items)
                    {
                        if (act != null)
                        {
                            var issue = rsObj.ConcSetup.NonConformity.GetNonConformityIssue(act.Purpose);

                            // The row prefix appears only when there is more than one row. For
                            // example, with three rows, the second row's messages start with the
                            // Line resource text, then 2, then a colon.
                            string text = rsObj.Layers.Count > 1 ? Properties.Resources.Line + " " + (rsObj.Layers.IndexOf(bar) + 1).ToString() + " : " : string.Empty;
                            // Messages are joined with line breaks, so the first message gets no
                            // leading break.
                            errorMess = errorMess.Length == 0 ? text + issue.Description : errorMess + "\n" + text + issue.Description;
                        }
                    }
                }
            }

            // The centre cell holds the section. The four edge-centre cells hold the dimension
            // scenes, which may be null, and the corner cells stay empty.
            Scene2D[,] gridScenes = new Scene2D[3, 3];
            gridScenes[0,1] = sceneIncl;
            gridScenes[1,0] = sceneBottom;
            gridScenes[1,1] = sceneCull;
            gridScenes[1,2] = scenequality;
            gridScenes[2,1] = sceneScheme;
            var distance = BaseObjectPresenter.GetScenesDistance();
            scene.AddBlockInsertGrid(gridScenes, 0, default(Point), distance, Scene2D.BlockInsertStack.Orientation.Both);
            statusText.Text = errorMess;
            // The status text and its border are shown only when some message was collected, and
            // collapsed otherwise.
            statusText.Visibility = errorMess.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
            statusTextBorder.Visibility = errorMess.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
            // The text is kept 10 units narrower than the grid, and its width is left unchanged
            // while the grid is 10 units wide or less.
            statusText.Width = grid.ActualWidth > 10 ? grid.ActualWidth - 10 : statusText.Width;
            statusTextBorder.Width = grid.ActualWidth;

            // The section control is redrawn and zoomed to fit before the inclination view is
            // rebuilt.
            sceneControl2D.PresenterScene.RewriteScene(scene, true);
            sceneControl2D.PresenterScene.ZoomAll(3);

            RewriteSceneIncl();
        }

        /// <summary>
        /// Redraws the inclination view for the selected row, or for the last non-null row when no
        /// valid row is selected.
        /// </summary>
        private void RewriteSceneIncl()
        {
            sceneIncl.ClearItems();
            TendonCreatorInLayerCollection rsObj = DataContext as TendonCreatorInLayerCollection;
            var selectedIndex = grid.SelectedIndex;
            var selectedItem = grid.SelectedItem;
            TendonCreatorInLayer tendonCreatorInLayer = null;

            if (selectedIndex >= 0 && selectedIndex < rsObj.Layers.Count && selectedItem != null)
            {
                // The row is matched by Equals against the selected item rather than taken by
                // index.
                tendonCreatorInLayer = rsObj.Layers.Where(l => l.Equals(selectedItem)).FirstOrDefault();
            }

            // Fallback to the last non-null row; with no rows, the layer passed to
            // PresentTendonInclinations stays null.
            tendonCreatorInLayer = tendonCreatorInLayer == null ? rsObj.Layers.Where(l => l != null).LastOrDefault() : tendonCreatorInLayer;

            if (rsObj.ReinfSection != null)
            {
                IReinfBarsGroupBase newDuctLayer = null;
                IReinfBarsGroupBase newLayer = null;
                // The tendon layer is built only after the duct layer, if any, has been
                // positioned. A row without a duct gets a null duct layer and its tendon layer is
                // built directly. No non-conformity collector is passed here, so this
                // view never adds messages.
                if (tendonCreatorInLayer != null)
                {
                    newDuctLayer = CreateNewTendonDuctLayer(tendonCreatorInLayer);
                    if (newDuctLayer == null || newDuctLayer.UpdateBarsPositions(rsObj.ReinfSection, false, null, null))
                    {
                        newLayer = CreateNewTendonLayer(tendonCreatorInLayer);
                        newLayer?.UpdateBarsPositions(rsObj.ReinfSection, false, null, null);
                    }
                }

                // Called whenever a section exists, even if newLayer is null because no row was
                // found or the duct could not be positioned.
                ReinfSectionPresenter3D.PresentTendonInclinations(rsObj.ReinfSection, newLayer, sceneIncl, setupPresent, rsObj.LcsRotation);
            }
            // The inclination control is redrawn and zoomed to fit even when no section exists,
            // which shows an empty scene.
            sceneControlIncl2D.PresenterScene.RewriteScene(sceneIncl, true);
            sceneControlIncl2D.PresenterScene.ZoomAll(3);
        }

        /// <summary>
        /// Builds a temporary tendon layer from one row. One tendon gives a single layer at the
        /// begin point; more than one gives a uniform layer between the begin and end points with
        /// that many identical bars. Zero or a negative count returns null.
        /// </summary>
        private ReinfBarsGroupBase CreateNewTendonLayer(TendonCreatorInLayer layer)
        {
            ReinfBarsGroupBase newLayer = null;

            // The observer is the reinforced section when it implements the interface, and null
            // otherwise; it is passed to the layer and to every bar.
            var observer = (DataContext as TendonCreatorInLayerCollection).ReinfSection as IReinforcedSectionObserver;

            // The begin coordinates are absolute or relative to a vertex, depending on the
            // selected input type.
            var beginXY = TransformPoint(layer.BeginPointX, layer.BeginPointY, layer.TypeInputBeginInx);

            if (layer.NumberInLayer == 1)
            {
                newLayer = new TendonLayerSingle(new BarTypePosSingleYZ(beginXY.X, beginXY.Y), false, -1, observer);
                TendonBar bar = new TendonBar(layer.TendonMaterial, layer.NumStrandsInTendon, layer.PrestressingOrder, layer.InclinationXZ, layer.InclinationXY, layer.AddDuct, observer);
                newLayer.Bars.Add(bar);
            }
            else if (layer.NumberInLayer > 1)
            {
                var endXY = TransformPoint(layer.EndPointX, layer.EndPointY, layer.TypeInputEndInx);

                // Setting MinBarDistDiam to 1 sets a spacing rule in bar diameters, and
                // MinBarDist, set below, adds an absolute minimum.
                var barPoz = new BarTypePosLayerBetween2Points(new Point(beginXY.X, beginXY.Y), new Point(endXY.X, endXY.Y)) { MinBarDistDiam = 1 };

                var barDist = 0.01;
                // With a duct, the spacing is the larger of 0.01 and the duct diameter, plus the
                // gap between duct and tendon. For example, a duct of 0.06 and a tendon of 0.02
                // give 0.06 + 0.04 = 0.10. Without a duct, it is 0.01.
                barPoz.MinBarDist = layer.AddDuct == true ? Math.Max(barDist, layer.TendonDuctDiameter) + (layer.TendonDuctDiameter - layer.TendonDiameter) : barDist;
            
                newLayer = new TendonLayerUniform(barPoz, layer.TendonMaterial, layer.NumStrandsInTendon, layer.PrestressingOrder, layer.InclinationXZ, layer.InclinationXY, -1, observer);

                for (int i = 0; i < layer.NumberInLayer; i++)
                {
                    var newBar = new TendonBar(layer.TendonMaterial, layer.NumStrandsInTendon, layer.PrestressingOrder, layer.InclinationXZ, layer.InclinationXY, layer.AddDuct, observer);
                    newLayer.Bars.Add(newBar);
                }
            }

            return newLayer;
        }

        /// <summary>
        /// Builds the matching duct layer, with the same single or uniform choice as the tendon
        /// layer. It returns null when AddDuct is false or the count is below one.
        /// </summary>
        private ReinfBarsGroupBase CreateNewTendonDuctLayer(TendonCreatorInLayer layer)
        {
            if (layer.AddDuct == false) return null;

            ReinfBarsGroupBase newLayer = null;
            var observer = (DataContext as TendonCreatorInLayerCollection).ReinfSection as IReinforcedSectionObserver;

            var beginXY = TransformPoint(layer.BeginPointX, layer.BeginPointY, layer.TypeInputBeginInx);

            if (layer.NumberInLayer == 1)
            {
                newLayer = new TendonDuctLayerSingle(layer.MaterialDuct, new BarTypePosSingleYZ(beginXY.X, beginXY.Y), false, observer);
                TendonDuctBar bar = new TendonDuctBar(layer.TendonDuctDiameter, layer.MaterialDuct, layer.IsDebondingTube, observer);
                newLayer.Bars.Add(bar);
            }
            else if (layer.NumberInLayer > 1)
            {
                var endXY = TransformPoint(layer.EndPointX, layer.EndPointY, layer.TypeInputEndInx);
                // Ducts use a fixed minimum spacing of 0.01, independent of their diameter.
                var barPoz = new BarTypePosLayerBetween2Points(new Point(beginXY.X, beginXY.Y), new Point(endXY.X, endXY.Y)) { MinBarDistDiam = 1, MinBarDist = 0.01 };


                newLayer = new TendonDuctLayerUniform(barPoz, layer.TendonDuctDiameter, layer.MaterialDuct, observer);

                for (int i = 0; i < layer.NumberInLayer; i++)
                {
                    var newBar = new TendonDuctBar(layer.TendonDuctDiameter, layer.MaterialDuct, layer.IsDebondingTube, observer);
                    newLayer.Bars.Add(newBar);
                }
            }

            return newLayer;
        }

        private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            RewriteScene();
        }


        /// <summary>
        /// After a duct-diameter column is edited, CheckTendonDuctDiameter runs on the row before
        /// the redraw. Edits in other columns redraw directly.
        /// </summary>
        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.Column.SortMemberPath == "TendonDuctDiameter" || e.Column.SortMemberPath == "TendonDuctDiameterPresent")
            {
                var tendonLayer = e.Row.Item is TendonCreatorInLayer ? (e.Row.Item as TendonCreatorInLayer) : null;
                if (tendonLayer != null)
                {
                    tendonLayer.CheckTendonDuctDiameter();
                    RewriteScene();
                }
            }
            else
            {
                RewriteScene();
            }
        }


        /// <summary>
        /// Cancels edits of duct diameter and strand count on rows without a duct.
        /// </summary>
        private void Grid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            //duct diameter and strand count can not be edited without a duct
            if (e.Column.SortMemberPath == "TendonDuctDiameter" || e.Column.SortMemberPath == "TendonDuctDiameterPresent" || e.Column.SortMemberPath == "NumStrandsInTendon")
            {
                if (e.Row.Item is TendonCreatorInLayer && (e.Row.Item as TendonCreatorInLayer).AddDuct == false)
                {
                    e.Cancel = true;
                }

            }
            // The input event that started the edit is marked handled for every column, including
            // edits that were not cancelled.
            e.EditingEventArgs.Handled = true;

        }


        /// <summary>
        /// Prepares each row as the grid shows it: empty combo lists are filled, and a row with no
        /// material yet is treated as new and filled from another row.
        /// </summary>
        private void Grid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var context = DataContext as TendonCreatorInLayerCollection;
            

            var items = GetComboItems();

            var obj = e.Row.Item;
            if (obj != null && obj is TendonCreatorInLayer)
            {
                var layer = obj as TendonCreatorInLayer;

                if (layer.TypeInputBegin == null || layer.TypeInputBegin.Count < 1)
                {
                    foreach (var item in items)
                    {
                        layer.TypeInputBegin.Add(item);
                    }
                    layer.TypeInputBeginInx = 0;
                }
                if (layer.TypeInputEnd == null || layer.TypeInputEnd.Count < 1)
                {
                    foreach (var item in items)
                    {
                        layer.TypeInputEnd.Add(item);
                    }
                    layer.TypeInputEndInx = 0;
                }
                
                // A row without material is taken as new: it first gets the collection's material,
                // then copies a source row if one exists.
                if (layer.TendonMaterial == null)
                {
                    layer.TendonMaterial = context.TendonMaterial;
                    //copy data from another row or from tendon presenter
                    var lnToCopy = layer.IndexLayerToCopy;
                    // IndexLayerToCopy is used only if it points at a row other than the last one;
                    // otherwise the row above is used. For example, with four rows and a new row
                    // at index 3, a copy index of 3 or -1 gives index 2. A new first row gets
                    // index -1 and keeps only the default material.
                    int index = lnToCopy >= 0 && lnToCopy < context.Layers.Count - 1 ? lnToCopy : context.Layers.IndexOf(layer) - 1;
                    if (index >= 0)
                    {
                        var source = context.Layers[index];
                        layer.TendonMaterial = source.TendonMaterial;
                        layer.NumberInLayer = source.NumberInLayer;
                        layer.BeginPointX = source.BeginPointX;
                        // The copy is shifted by 0.1 in Y on both ends, so it is not drawn on top
                        // of its source.
                        layer.BeginPointY = source.BeginPointY + 0.1;
                        layer.EndPointX = source.EndPointX;
                        layer.EndPointY = source.EndPointY + 0.1;
                        layer.BeginPointIndex = source.BeginPointIndex;
                        layer.EndPointIndex = source.EndPointIndex;
                        layer.TypeInputBeginInx = source.TypeInputBeginInx;
                        layer.TypeInputEndInx = source.TypeInputEndInx;

                        layer.NumStrandsInTendon = source.NumStrandsInTendon;
                        layer.PrestressingOrder = source.PrestressingOrder;
                        layer.InclinationXZ = source.InclinationXZ;
                        layer.InclinationXY = source.InclinationXY;
                        layer.AddDuct = source.AddDuct;
                        layer.TendonDuctDiameter = source.TendonDuctDiameter;
                        layer.TendonDuctDiameterPresent = source.TendonDuctDiameterPresent;

                        // The scene is redrawn only when data was copied.
                        RewriteScene();
                    }
                }
            }
        }

        private void grid_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            RewriteScene();
        }

        /// <summary>
        /// Stores the begin input type chosen in the combo and redraws only when it differs from
        /// the current row's value, so setting the same value does not trigger a redraw.
        /// </summary>
        private void InputBegCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox)
            {
                actTypeBegin = (sender as DataModelComboBox).SelectedIndex;
                if (grid.CurrentCell.Item is TendonCreatorInLayer)
                {
                    if ((grid.CurrentCell.Item as TendonCreatorInLayer).TypeInputBeginInx != actTypeBegin)
                    {
                        (grid.CurrentCell.Item as TendonCreatorInLayer).TypeInputBeginInx = actTypeBegin;
                        RewriteScene();
                    }
                }
            }
        }

        /// <summary>
        /// Same as the begin combo, for the end point's input type.
        /// </summary>
        private void InputEndCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox)
            {
                actTypeEnd = (sender as DataModelComboBox).SelectedIndex;
                if (grid.CurrentCell.Item is TendonCreatorInLayer)
                {
                    if ((grid.CurrentCell.Item as TendonCreatorInLayer).TypeInputEndInx != actTypeEnd)
                    {
                        (grid.CurrentCell.Item as TendonCreatorInLayer).TypeInputEndInx = actTypeEnd;
                        RewriteScene();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the input-type list. Entry 0 is the begin-point text, then there is one entry per
        /// outline segment of each component, numbered from 1, with a component number prefix when
        /// MoreComponentCss is set. For example, components with 4 and 3 segments give 8 entries,
        /// and TransformPoint reads the same order.
        /// </summary>
        private IList<string> GetComboItems()
        {
            var rsObj = DataContext as TendonCreatorInLayerCollection;
            IList<string> items = new List<string>();

            items.Add(Properties.Resources.BeginPoint);

            if (rsObj.ReinfSection != null && rsObj.ReinfSection.CrossSection != null)
            {
                foreach (var comp in rsObj.ReinfSection.CrossSection.Components.Items)
                {
                    for (int i = 1; i <= comp.Geometry.Outline.Segments.Count; i++)
                    {
                        var item = rsObj.MoreComponentCss ? Properties.Resources.Component + " " + (rsObj.ReinfSection.CrossSection.Components.Items.IndexOf(comp) + 1).ToString() + "/" : string.Empty;
                        item += Properties.Resources.Vertex + " " + i.ToString();
                        items.Add(item);
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Index 0 returns the point unchanged. Index k from 1 adds the k-th vertex of the outlines
        /// in component order, where vertex 1 is the start point and vertex i is the end point of
        /// segment i−2. For example, with components of 4 and 3 segments, index 6 skips the first
        /// component, becomes 2, and adds the end point of the second component's first segment. An
        /// index past all vertices returns the input unchanged.
        /// </summary>
        private Point TransformPoint(double x, double y, int index)
        {
            if (index > 0)
            {
                var rsObj = DataContext as TendonCreatorInLayerCollection;
                if (rsObj.ReinfSection != null && rsObj.ReinfSection.CrossSection != null)
                {
                    foreach (var comp in rsObj.ReinfSection.CrossSection.Components.Items)
                    {
                        if (index <= comp.Geometry.Outline.Segments.Count)
                        {
                            x += index == 1 ? comp.Geometry.Outline.StartPoint.X : comp.Geometry.Outline.Segments[index - 2].EndPoint.X;
                            y += index == 1 ? comp.Geometry.Outline.StartPoint.Y : comp.Geometry.Outline.Segments[index - 2].EndPoint.Y;
                            return new Point(x, y);
                        }
                        else
                        {
                            index -= comp.Geometry.Outline.Segments.Count;
                        }
                    }
                }
            }
            return new Point(x, y);
        }



        /// <summary>
        /// Turning the duct on sets six strands. If the duct diameter is zero, it defaults to the
        /// tendon diameter, and the displayed diameter is set to match.
        /// </summary>
        private void DataModelCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            var context = DataContext;
            if (grid.CurrentCell.Item is TendonCreatorInLayer)
            {

                (grid.CurrentCell.Item as TendonCreatorInLayer).AddDuct = true;
                (grid.CurrentCell.Item as TendonCreatorInLayer).NumStrandsInTendon = 6;
                if ((grid.CurrentCell.Item as TendonCreatorInLayer).TendonDuctDiameter.IsZero())
                {
                    (grid.CurrentCell.Item as TendonCreatorInLayer).TendonDuctDiameter = (grid.CurrentCell.Item as TendonCreatorInLayer).TendonDiameter;
                }
                (grid.CurrentCell.Item as TendonCreatorInLayer).TendonDuctDiameterPresent = (grid.CurrentCell.Item as TendonCreatorInLayer).TendonDuctDiameter;
                RewriteScene();
            }
        }

        /// <summary>
        /// Turning the duct off sets one strand and clears the displayed duct diameter; the stored
        /// diameter is kept for when the duct is turned on again.
        /// </summary>
        private void DataModelCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            var context = DataContext;
            if (grid.CurrentCell.Item is TendonCreatorInLayer)
            {
                (grid.CurrentCell.Item as TendonCreatorInLayer).AddDuct = false;
                (grid.CurrentCell.Item as TendonCreatorInLayer).NumStrandsInTendon = 1;
                (grid.CurrentCell.Item as TendonCreatorInLayer).TendonDuctDiameterPresent = null;
                RewriteScene();
            }
        }

        /// <summary>
        /// Redraws only while a row is selected.
        /// </summary>
        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (grid.SelectedIndex >= 0)
            {
                RewriteScene();
            }
        }

        private void ImportClick(object sender, RoutedEventArgs e)
        {
            var fileToOpen = OpenFile(Properties.Resources.ReadTendonFromFileFilter, Properties.Resources.ReadTendonFromFileTitle);
            if (fileToOpen != null)
            {
                ReadFile(fileToOpen);
            }
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled or the file no longer
        /// exists.
        /// </summary>
        private static string OpenFile(string filter, string title)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = filter;
            ofd.Title = title;
            ofd.Multiselect = false;

            if (ofd.ShowDialog() != true || !File.Exists(ofd.FileName))
            {
                return null;
            }
            else
            {
                return ofd.FileName;
            }

        }

        /// <summary>
        /// Peeks past leading characters at or below a space. If the first other character is
        /// '&lt;', the file is read as XML and the content of Tendons/TendonsInLine is taken, with
        /// its wrapper tags removed. Otherwise, the whole file is used as text. A file that is
        /// empty, whitespace only, or missing that element leaves fileText null, and nothing is
        /// imported.
        /// </summary>
        private void ReadFile(string filePath)
        {
            string fileText = null;

            using (StreamReader sr = new StreamReader(filePath))
            {
                while (sr.Peek() > -1)//nacitavam obsah
                {
                    char c = (char)sr.Peek();

                    if (c > ' ')
                    {
                        if (c == '<')//xml fle
                        {
                            try
                            {
                                XElement root = XElement.Load(filePath);
                                XElement xProject = root.Element("Tendons");
                                if (xProject != null)
                                {
                                    xProject = xProject.Element("TendonsInLine");

                                    if (xProject != null)
                                    {
                                        fileText = xProject.ToString();
                                        fileText = fileText.Replace("<TendonsInLine>", string.Empty);
                                        fileText = fileText.Replace("</TendonsInLine>", string.Empty);

                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                fileText = Properties.Resources.ReadLongReinfFromFileError + "\n" + ex.Message;
                                // Error texts longer than 512 characters are cut to 512 and end
                                // with "...".
                                if (fileText.Length > 512)
                                {
                                    fileText = fileText.Substring(0, 512) + "...";
                                }
                                MessageBox.Show(fileText);
                                fileText = null;
                            }
                        }
                        else
                        {
                            fileText = File.ReadAllText(filePath);
                        }
                        break;
                    }
                    else//preskakiijem biele znaky na zaciatku
                    {
                        sr.Read();
                    }
                } //while
            }

            if (fileText != null)
            {
                // A copy of the current rows is kept so that a failed import can restore them.
                List<TendonCreatorInLayer> oldLayers = new List<TendonCreatorInLayer>((DataContext as TendonCreatorInLayerCollection).Layers);
                try
                {
                    var lines = StringHelper.ParseLine(fileText);
                    // A null parse result leaves the existing rows in place.
                    if (lines != null)
                    {
                        (DataContext as TendonCreatorInLayerCollection).Layers.Clear();
                        // Rows are cleared and the selection reset before parsing, so each parsed
                        // line is added to an empty list.
                        grid.SelectedIndex = -1;
                        foreach (var line in lines)
                        {
                            ParseBarLine(line, new PLConverter(), new AngleConverter());
                        }
                        RewriteScene();
                    }

                }
                catch (IOException ex)
                {
                    RestoreLayers(oldLayers);
                    fileText = Properties.Resources.ReadLongReinfFromFileError + "\n" + ex.Message;
                    if (fileText.Length > 512)
                    {
                        fileText = fileText.Substring(0, 512) + "...";
                    }
                    MessageBox.Show(fileText);
                }
                catch
                {
                    RestoreLayers(oldLayers);
                    MessageBox.Show(Properties.Resources.ReadLongReinfFromFileError);
                }
            }
        }

        /// <summary>
        /// Puts back the layers that existed before an import and redraws the scene.
        /// </summary>
        private void RestoreLayers(List<TendonCreatorInLayer> oldLayers)
        {
            TendonCreatorInLayerCollection collection = DataContext as TendonCreatorInLayerCollection;
            collection.Layers.Clear();
            foreach (TendonCreatorInLayer layer in oldLayers)
            {
                collection.Layers.Add(layer);
            }
            grid.SelectedIndex = -1;
            RewriteScene();
        }

        /// <summary>
        /// Adds one row from an import line. A rejected line throws an IOException carrying the
        /// line, which stops the import in ReadFile.
        /// </summary>
        private void ParseBarLine(string line, IValueConverter unitLen, IValueConverter unitAngle)
        {
            var reinfSect = DataContext as TendonCreatorInLayerCollection; ;

            bool result = reinfSect.CreateLayerFromImportLine(line, unitLen, unitAngle);

            if (result == false)
            {
                throw new IOException(line);
            }
        }

        /// <summary>
        /// Redraws only while a row is selected.
        /// </summary>
        private void ContainerBoundComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (grid.SelectedIndex >= 0)
            {
                RewriteScene();
            }
           

        }



        /// <summary>
        /// Index 0 maps to steel and any other index to GFRP. On a row without a duct, the choice
        /// is undone by setting the combo back to the row's stored material.
        /// </summary>
        private void MaterialDuctCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox)
            {
                int act = (sender as DataModelComboBox).SelectedIndex;
                if (grid.CurrentCell.Item is TendonCreatorInLayer)
                {
                    var barLayer = grid.CurrentCell.Item as TendonCreatorInLayer;
                    if (barLayer.AddDuct == true)
                    {
                        barLayer.MaterialDuct = act == 0 ? MaterialDuct.Steel : MaterialDuct.GFRP;
                    }
                    else
                    {
                        (sender as DataModelComboBox).SelectedIndex = barLayer.MaterialDuct == MaterialDuct.Steel ? 0 : 1;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a row relative to the current selection, then makes it both selected and
        /// current; Grid_LoadingRow then fills it from another row.
        /// </summary>
        private void NewRow(object sender, RoutedEventArgs e)
        {
            var track = DataContext as TendonCreatorInLayerCollection;

            grid.SelectedItem = track.AddNewLayer(grid.SelectedIndex);
            grid.CurrentItem = grid.SelectedItem;
        }

        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            var track = DataContext as TendonCreatorInLayerCollection;

            track.DeleteLayer(grid.SelectedItem as TendonCreatorInLayer);
        }


        private void EditableTextBlockControl_LostFocus(object sender, RoutedEventArgs e)
        {
            RewriteScene();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            RewriteScene();
        }

        /// <summary>
        /// This flag is read by RewriteScene to decide whether vertex numbers are drawn on the
        /// section.
        /// </summary>
        private void DrawComponentEdgeNumbers_Checked(object sender, RoutedEventArgs e)
        {
            (DataContext as TendonCreatorInLayerCollection).DrawComponentEdgeNumbers = true;
            RewriteScene();
        }

        private void DrawComponentEdgeNumbers_Unchecked(object sender, RoutedEventArgs e)
        {
            (DataContext as TendonCreatorInLayerCollection).DrawComponentEdgeNumbers = false;
            RewriteScene();
        }
    }
}
