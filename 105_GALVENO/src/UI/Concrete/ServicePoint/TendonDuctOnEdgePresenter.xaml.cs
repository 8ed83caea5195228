using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UnitConversionConverter = CI.Common.UnitConverters.PLConverter;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for TendonDuctOnEdgePresenter.xaml
    /// </summary>
    public partial class TendonDuctOnEdgePresenter : ObjectPresentationControl
    {
        /// <summary>
        /// Index of the actually selected component edge.
        /// </summary>
        private int actCompEdge;
        /// <summary>
        /// True once the edge-type columns have been inserted into the grid.
        /// </summary>
        private bool edgeColumnsInserted;
        /// <summary>
        /// Scene for draw
        /// </summary>
        Scene2D scene = new Scene2D();
        /// <summary>
        /// Setup for cross section presentation (CSS without basic and common dimensions.)
        /// </summary>
        CrossSectionPresenterSetup cssSetup = null;
        /// <summary>
        /// Drawing setup for reinforced section.
        /// </summary>
        ReinfSectDrawingSetup drawingSetup = null;
        /// <summary>
        /// Drawing setup for reinforced section (CSS with basic and common dimensions and labeled concrete points.)
        /// </summary>
        SetupPresenter setupPresent = null;
        /// <summary>
        /// Information about setting dimension lines in the case of labeled concrete points.
        /// </summary>
        GALVENO.Services.Concrete.ReinforcedSection.IDimLinesSetting barDimLineSetting = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="TendonDuctOnEdgePresenter"/> class.
        /// </summary>
        public TendonDuctOnEdgePresenter()
        {
            // InitializeComponent must run first, because the named controls such as
            // sceneControl2D exist only after it.
            InitializeComponent();
            // Hides the coordinate-system symbol in the drawing.
            sceneControl2D.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Invisible;
            this.cssSetup = new CrossSectionPresenterSetup();
            this.drawingSetup = new GALVENO.UI.Services.Concrete.ReinforcedSection.ReinfSectDrawingSetup();
            this.setupPresent = new GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter();
            // Concrete points are labelled with their original coordinates.
            this.setupPresent.LableConcretePointsInReinfSection = UI.Services.Concrete.ReinforcedSection.DepictConcretePoint.OriginalCoordinates;
            this.barDimLineSetting = new GALVENO.Services.Concrete.ReinforcedSection.DimLinesSetting() { Standard = true };
        }

        /// <summary>
        /// Handles the Loaded event of the ObjectPresentationControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            IList<string> edges = this.GetComboItems();
            IList<IRegion2D> regions = collection.RegionsCss != null ? collection.RegionsCss.Values.ToList() : null;
            // The lowest edge is located from the regions when they are present, otherwise from
            // the reinforced section.
            int lowerEdgeId = regions != null ? LongReinfLayerCreator.FindLowerCrossSectionEdge(regions) : LongReinfLayerCreator.FindLowerCrossSectionEdge(collection.ReinfSection);
            foreach (TendonDuctCreatorOnCssEdge item in collection.Layers)
            {
                // Edges are filled only into empty lists so that reloading does not duplicate
                // them.
                if (item.CompEdgeCollection.Count < 1)
                {
                    foreach (string edge in edges)
                    {
                        item.CompEdgeCollection.Add(edge);
                    }
                }

                if (item.ReinfSection == null)
                {
                    item.SetReinfSectionAndComponent(collection.ReinfSection, collection.LcsRotation);
                }

                // Every layer is placed on the lowest edge when the panel loads.
                item.IndexCompEdge = lowerEdgeId;
            }

            if (!this.edgeColumnsInserted && collection.ExistOnlyArcEdges())
            {
                // Columns 0 to 5 are component, edge, n, D, debonding tube and material. Inserting
                // at 6 puts the edge-type columns between material and the cover column "c", which
                // moves "c" and the +/- column to the right.
                this.grid.Columns.Insert(6, new TendonColumnsPresenter(null).TypeEnds);
            }
            else if (!this.edgeColumnsInserted && collection.ExistOnlyLineEdges())
            {
                // Straight edges only: left and right end covers apply, while end-bar type does
                // not.
                this.grid.Columns.Insert(6, new TendonColumnsPresenter(null).LeftEdgeCover);
                this.grid.Columns.Insert(7, new TendonColumnsPresenter(null).RightEdgeCover);
            }
            else if (!this.edgeColumnsInserted)
            {
                // Mixed arced and straight edges need both cover columns and the end-type column,
                // at indices 6, 7 and 8.
                this.grid.Columns.Insert(6, new TendonColumnsPresenter(null).LeftEdgeCover);
                this.grid.Columns.Insert(7, new TendonColumnsPresenter(null).RightEdgeCover);
                this.grid.Columns.Insert(8, new TendonColumnsPresenter(null).TypeEnds);
            }

            this.edgeColumnsInserted = true;

            // Makes sure a row is selected so that one layer is highlighted in the first drawing.
            if ((this.grid.SelectedIndex < 0) || ((this.grid.SelectedItem == null) && collection.Layers != null && collection.Layers.Count > 0))
            {
                this.grid.SelectedItem = collection.Layers.FirstOrDefault();
            }

            // With several components, edge items read "component / edge", so the header shows
            // both.
            edgeComponent.Header = collection.MoreComponentCss ? UI.Concrete.ServicePoint.Properties.Resources.Component + " / " + UI.Concrete.ServicePoint.Properties.Resources.Edge:
                                                                  UI.Concrete.ServicePoint.Properties.Resources.Edge;

            RewriteScene();
        }

        /// <summary>
        /// Rewrite scene with reinforced section, presentation of points to which is align distance measured and table
        /// of scrolling lists.
        /// </summary>
        private void RewriteScene()
        {
            scene.ClearItems();
            // This is the main scene that receives the section, the ducts and the selected layer's
            // dimension lines.
            Scene2D reinfSectionLeftDimScene = new Scene2D();
            Scene2D reinfSectionBottomDimScene = null;
            Scene2D reinfSectionRightDimScene = null;
            Scene2D reinfSectionLeftDimGuidelineScene = null;
            Scene2D reinfSectionTopDimGuidelineScene = null;

            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            // All three setups must share the collection's rotation so that section, labels and
            // ducts line up.
            setupPresent.CssPresenterSetup.LcsRotation = collection.LcsRotation;
            this.cssSetup.LcsRotation = collection.LcsRotation;
            this.drawingSetup.LcsRotation = collection.LcsRotation;

            // creating scene by regions and loaded data
            // 1. section
            if (collection.ReinfSection != null)
            {
                CrossSectionPresenter.PresentCrossSectionInDlg(collection.ReinfSection.CrossSection, reinfSectionLeftDimScene, this.cssSetup);
                if (collection.DrawComponentEdgeNumbers && collection.RegionsCss != null)
                {
                    CrossSectionPresenter.LabelRegionsEdges(collection.RegionsCss.Values.ToList(), this.cssSetup.LcsRotation, reinfSectionLeftDimScene);
                }
            }

            // 2. reinforcement
            string errorComment = string.Empty;
            int i = grid.SelectedIndex;
            object item = grid.SelectedItem;
            foreach (TendonDuctCreatorOnCssEdge layer in collection.Layers)
            {
                ReinfBarsGroupBase reinfLayer = null;

                GALVENO.Services.Concrete.ReinforcedSection.BarTypePos posInfo = null;
                if (layer.IsEdgeArced(collection.ReinfSection))
                {
                    // An arced edge must never carry Off, so it falls back to Free. Off marks a
                    // straight-edge layer, as set in the else branch.
                    layer.EndBarsPos = layer.EndBarsPos != EndBarPosition.Off ? layer.EndBarsPos : EndBarPosition.Free;
                    posInfo = new BarTypePosLayerOnCssArcEdge(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp, layer.EdgeCover, layer.EndBarsPos);
                }
                else
                {
                    // Straight edges have no end-bar type, so Off is forced even if an earlier
                    // arced edge left a value.
                    layer.EndBarsPos = EndBarPosition.Off;
                    if (!collection.PurePolygon)
                    {
                        // PurePolygon chooses which straight-edge position type is built. Both
                        // take the same arguments, including left and right covers.
                        posInfo = new BarTypePosLayerOnPureCssEdgeInclCover(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp, layer.EdgeCover, layer.LeftEdgeCover, layer.RightEdgeCover, false);
                    }
                    else
                    {
                        posInfo = new BarTypePosLayerOnCssEdgeInclCover(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp, layer.EdgeCover, layer.LeftEdgeCover, layer.RightEdgeCover, false);
                    }
                }

                // Minimum clear spacing is one duct diameter and at least 0.01, in the section's
                // length units, used when ducts are placed along the edge.
                posInfo.MinBarDistDiam = 1;
                posInfo.MinBarDist = 0.01;
                reinfLayer = new TendonDuctLayerUniform(posInfo, layer.TendonDuctDiameter, layer.MaterialDuct, collection.ReinfSection);
                // One duct bar is added per requested duct, so NumberInLayer drives the initial
                // count.
                for (int j = 0; j < layer.NumberInLayer; j++)
                {
                    var duct = new TendonDuctBar(layer.TendonDuctDiameter, layer.MaterialDuct, layer.IsDebondingTube, collection.ReinfSection);
                    reinfLayer.Bars.Add(duct);
                }

                if (reinfLayer != null)
                {
                    // A non-conformity collector exists only with a concrete setup, because the
                    // issue lookup below dereferences ConcSetup.
                    INonConformityInSection nc = collection.ConcSetup != null ? new NonConformityInSection() : null;
                    // Drawing and the count write-back happen only when positioning succeeds.
                    // Non-conformities are still collected below even when it fails.
                    if (reinfLayer.UpdateBarsPositions(collection.ReinfSection, false, collection.ConcSetup, nc))
                    {
                        Color pen = Colors.WhiteSmoke;
                        // Only the selected layer is drawn red, and only that layer gets dimension
                        // lines. The index range check guards against a stale selection after rows
                        // are removed.
                        if (i >= 0 && i < collection.Layers.Count && item != null && layer.Equals(item))
                        {
                            pen = Colors.Red;
                            if (collection.DrawActLayerDimLines)
                            {
                                // The extra dimension scenes are created through ref, so they stay
                                // null unless the selected layer's lines are drawn.
                                ReinfSectionPresenter.DrawBarsLayerDimensionLines(collection.ReinfSection, reinfLayer, reinfSectionLeftDimScene, setupPresent.CssPresenterSetup.DimensionSetup, this.barDimLineSetting,
                                                           collection.LcsRotation, ref reinfSectionLeftDimGuidelineScene, ref reinfSectionBottomDimScene, ref reinfSectionRightDimScene, ref reinfSectionTopDimGuidelineScene);
                            }
                        }

                        string concPointsDescription = string.Empty;
                        reinfSectionLeftDimScene.AddBlockInsert(ReinfSectionPresenter.PresentLongReinfLayer(collection.ReinfSection, reinfLayer, this.drawingSetup, Colors.Black, pen, false, ref concPointsDescription, false), 1, 0, new Point(),
                                                                                                          string.Empty, null, string.Empty);

                        // Writes back the number of bars after positioning, so the table shows the
                        // count that was actually placed.
                        layer.NumberInLayer = reinfLayer.NumberOfBars;
                    }

                    if (nc != null && nc.Items.Count > 0)
                    {
                        foreach (INonConformity nonConformity in nc.Items)
                        {
                            if (nonConformity != null)
                            {
                                INonConformityIssue issue = collection.ConcSetup.NonConformity.GetNonConformityIssue(nonConformity.Purpose);
                                // The row prefix appears only when there is more than one layer,
                                // and it is 1-based. For example, the second row gives "Line 2 : "
                                // followed by the issue text.
                                string layerIndex = collection.Layers.Count > 1 ? UI.Concrete.ServicePoint.Properties.Resources.Line + " " + (collection.Layers.IndexOf(layer) +
                                                                                                  1).ToString() + " : " : string.Empty;
                                // Issues are joined by newlines with no leading separator, so the
                                // status text never starts with an empty line.
                                errorComment = errorComment.Length == 0 ? layerIndex + issue.Description : errorComment + "\n" + layerIndex + issue.Description;
                            }
                        }
                    }
                }
            }

            // This is a 3x3 layout with the section in the centre, guideline scenes on the left
            // and top, and dimension scenes on the right and bottom. Corners stay empty, and null
            // cells are left unfilled.
            Scene2D[,] blockInsertIds = new Scene2D[3, 3];
            blockInsertIds[0, 1] = reinfSectionLeftDimGuidelineScene;
            blockInsertIds[1, 0] = reinfSectionTopDimGuidelineScene;
            blockInsertIds[1, 1] = reinfSectionLeftDimScene;
            blockInsertIds[1, 2] = reinfSectionRightDimScene;
            blockInsertIds[2, 1] = reinfSectionBottomDimScene;

            double sceneDistance = BaseObjectPresenter.GetScenesDistance();
            scene.AddBlockInsertGrid(blockInsertIds, 0, new Point(), sceneDistance, Scene2D.BlockInsertStack.Orientation.Row);

            this.statusText.Text = errorComment;
            this.statusText.Visibility = errorComment.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
            this.statusTextBorder.Visibility = errorComment.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
            // The 10 subtracted matches the 5-unit horizontal margin on each side of statusText.
            // Below 10 the previous width is kept.
            this.statusText.Width = grid.ActualWidth > 10 ? grid.ActualWidth - 10 : statusText.Width;
            this.statusTextBorder.Width = grid.ActualWidth;

            sceneControl2D.PresenterScene.RewriteScene(scene, true);
            sceneControl2D.PresenterScene.ZoomAll();
        }

        /// <summary>
        /// Gets the component identifier.
        /// </summary>
        /// <param name="indexCssComponent">Index of the CSS component.</param>
        /// <returns>Id of component</returns>
        private int ComponentId(int indexCssComponent)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            // Out-of-range indices, or a missing section, give -1 instead of throwing.
            if (collection != null && collection.ReinfSection != null && indexCssComponent >= 0 && indexCssComponent < collection.ReinfSection.CrossSection.Components.Items.Count)
            {
                return collection.ReinfSection.CrossSection.Components.Items[indexCssComponent].Id;
            }
            
            return -1;
        }

        #region Edit grid

        /// <summary>
        /// Handles the RowEditEnding event of the Grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.DataGridRowEditEndingEventArgs"/> instance containing the event data.</param>
        private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            RewriteScene();
        }

        /// <summary>
        /// Handles the CellEditEnding event of the Grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.DataGridCellEditEndingEventArgs"/> instance containing the event data.</param>
        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            RewriteScene();
        }

        /// <summary>
        /// Handles the LoadingRow event of the Grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.DataGridRowEventArgs"/> instance containing the event data.</param>
        private void Grid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            // Edge labels are needed to fill the combo of a row that has none yet.
            IList<string> edges = this.GetComboItems();
            IList<IRegion2D> regions = collection.RegionsCss != null ? collection.RegionsCss.Values.ToList() : null;
            if (regions == null)
            {
                LongReinfLayerCreator.FindLowerCrossSectionEdge(collection.ReinfSection);
            }
            else
            {
                LongReinfLayerCreator.FindLowerCrossSectionEdge(regions);
            }

            object item = e.Row.Item;
            if (item != null && item is TendonDuctCreatorOnCssEdge)
            {
                TendonDuctCreatorOnCssEdge layer = item as TendonDuctCreatorOnCssEdge;
                // The list is filled only when it is empty, so edge labels are not appended twice.
                if (layer.CompEdgeCollection == null || layer.CompEdgeCollection.Count < 1)
                {
                    foreach (string edge in edges)
                    {
                        layer.CompEdgeCollection.Add(edge);
                    }
                }

                if (layer.ReinfSection == null)
                {
                    layer.SetReinfSectionAndComponent(collection.ReinfSection, collection.LcsRotation);
                }

                if (layer.DefaultDuctData)
                {
                    // The source row is IndexLayerToCopy when it is within range, otherwise the
                    // row just above the new one. A negative result means there is nothing to
                    // copy.
                    int actIndex = layer.IndexLayerToCopy >= 0 && layer.IndexLayerToCopy < collection.Layers.Count - 1 ? layer.IndexLayerToCopy : collection.Layers.IndexOf(layer) - 1;
                    if (actIndex >= 0)
                    {
                        TendonDuctCreatorOnCssEdge copiedData = collection.Layers[actIndex];

                        // The new layer takes the next edge, or the previous one when the source
                        // is already on the last edge. For example, with 4 edges, source index 1
                        // gives 2 and source index 3 gives 2.
                        layer.IndexCompEdge = copiedData.IndexCompEdge < layer.CompEdgeCollection.Count - 1 ? copiedData.IndexCompEdge + 1 : copiedData.IndexCompEdge - 1;
                        layer.NumberInLayer = copiedData.NumberInLayer;
                        layer.AddDuct = true;
                        // Clearing DefaultDuctData makes the copy happen only once, even if the
                        // row is loaded again during virtualization.
                        layer.DefaultDuctData = false;
                        layer.TendonDuctDiameter = copiedData.TendonDuctDiameter;
                        layer.EdgeCover = copiedData.EdgeCover;
                        layer.LeftEdgeCover = copiedData.LeftEdgeCover;
                        layer.RightEdgeCover = copiedData.RightEdgeCover;

                        if (layer.IsEdgeArced(collection.ReinfSection))
                        {
                            // The same rule as in RewriteScene applies here: arced edges never
                            // keep Off, and straight edges always get Off.
                            layer.EndBarsPos = copiedData.EndBarsPos != EndBarPosition.Off ? copiedData.EndBarsPos : EndBarPosition.Free;
                        }
                        else
                        {
                            layer.EndBarsPos = EndBarPosition.Off;
                        }

                        RewriteScene();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the UnloadingRow event of the grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.DataGridRowEventArgs"/> instance containing the event data.</param>
        private void grid_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            RewriteScene();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the CssCompCB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void CssCompCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the SelectionChanged event of the EdgeCompCB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void EdgeCompCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected index maps directly to IndexCompEdge, and -1, which means no selection,
            // is ignored.
            if (sender is UI.Common.DataModelComboBox)
            {
                this.actCompEdge = ((DataModelComboBox)sender).SelectedIndex;
                if (actCompEdge >= 0)
                {
                    if (this.grid.CurrentCell.Item is TendonDuctCreatorOnCssEdge)
                    {
                        // The scene is redrawn only on a real change, which avoids repeated
                        // redraws when bindings reset the combo.
                        if ((this.grid.CurrentCell.Item as TendonDuctCreatorOnCssEdge).IndexCompEdge != actCompEdge)
                        {
                            (this.grid.CurrentCell.Item as TendonDuctCreatorOnCssEdge).IndexCompEdge = this.actCompEdge;
                            RewriteScene();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the BarDistanceTypeCB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void BarDistanceTypeCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is UI.Common.DataModelComboBox)
            {
                // Only selection index 3 forces Free on a layer over an arced edge. The scene is
                // redrawn in every case.
                if (((DataModelComboBox)sender).SelectedIndex == 3)
                {
                    if (this.grid.CurrentCell.Item is TendonDuctCreatorOnCssEdge)
                    {
                        TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
                        TendonDuctCreatorOnCssEdge layer = this.grid.CurrentCell.Item as TendonDuctCreatorOnCssEdge;

                        if (layer.IsEdgeArced(collection.ReinfSection))
                        {
                            layer.EndBarsPos = EndBarPosition.Free;
                        }
                    }
                }
            }

            RewriteScene();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the Grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection of -1, as set during import, does not trigger a redraw.
            if (grid.SelectedIndex >= 0)
            {
                RewriteScene();
            }
        }

        /// <summary>
        /// Gets the combo CSS component items.
        /// </summary>
        /// <returns>Items of combo for component parameters with Ids of components</returns>
        private IList<string> GetComboCssComponentItems()
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            IList<string> names = new List<string>();
            if (collection.ReinfSection != null && collection.ReinfSection.CrossSection != null)
            {
                int i = 1;
                foreach (ICssComponent cssComp in collection.ReinfSection.CrossSection.Components.Items)
                {
                    names.Add(i.ToString());
                    i++;
                }
            }

            return names;
        }

        /// <summary>
        /// Gets the combo component edge items.
        /// </summary>
        /// <param name="compInx">Index of component.</param>
        /// <returns>Items of combo for edge parameters with index of lines of comonent.</returns>
        private IList<string> GetComboCompEdgeItems(int compInx)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            IList<string> names = new List<string>();
            // compInx is checked only against the upper bound.
            if (collection.ReinfSection != null && collection.ReinfSection.CrossSection != null && compInx < collection.ReinfSection.CrossSection.Components.Items.Count)
            {
                ICssComponent comp = collection.ReinfSection.CrossSection.Components.Items[compInx];
                int i = 1;
                foreach (ISegment2D seg in comp.Geometry.Outline.Segments)
                {
                    names.Add(i.ToString());
                    i++;
                }
            }

            return names;
        }

        /// <summary>
        /// Handles the BeginningEdit event of the ClipboardDataGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridBeginningEditEventArgs"/> instance containing the event data.</param>
        private void ClipboardDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            TendonDuctCreatorOnCssEdge item = e.Row.Item as TendonDuctCreatorOnCssEdge;
            if (item != null)
            {
                TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
                if (item.IsEdgeArced(collection.ReinfSection))
                {
                    // End covers do not apply to arced edges, so editing them is refused.
                    // SortMemberPath holds the bound property name.
                    if (e.Column.SortMemberPath == "LeftEdgeCover" || e.Column.SortMemberPath == "RightEdgeCover")
                    {
                        e.Cancel = true;
                    }
                }

                // Marks the input that started the edit as handled, so it is not processed
                // further.
                e.EditingEventArgs.Handled = true;
            }
        }

        /// <summary>
        /// Handles the Click event of the Import control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ImportClick(object sender, RoutedEventArgs e)
        {
            string filePath = this.OpenFile(UI.Concrete.ServicePoint.Properties.Resources.ReadTendonDuctFromFileFilter, UI.Concrete.ServicePoint.Properties.Resources.ReadTendonDuctFromFileTitle);
            if (filePath != null)
            {
                this.ReadFile(filePath);
            }
        }

        /// <summary>
        /// Opens the file and returns its path.
        /// </summary>
        /// <param name="filter">The filter to be used in the file open dialog.</param>
        /// <param name="title">The title of the file open dialog.</param>
        /// <returns>Full path of selected file.</returns>
        private string OpenFile(string filter, string title)
        {
            var openFileDialog = new OpenFileDialog()
            {
                Filter = filter,
                Title = title,
                Multiselect = false
            };

            // A path is returned only when the dialog is confirmed and the file still exists.
            // Otherwise the result is null and nothing is imported.
            if (openFileDialog.ShowDialog().GetValueOrDefault() && System.IO.File.Exists(openFileDialog.FileName))
            {
                return openFileDialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// Reads and parses file.
        /// </summary>
        /// <param name="filePath">Full path of selected file.</param>
        private void ReadFile(string filePath)
        {
            string barString = null;
            using (System.IO.StreamReader sr = new System.IO.StreamReader(filePath))
            {
                while (sr.Peek() >= 0)
                {
                    int ch = sr.Peek();
                    // Whitespace and control characters up to 0x20 are skipped. The first
                    // printable character decides the format: '<' means XML and anything else
                    // means plain text.
                    if (ch > 0x20)
                    {
                        switch (ch)
                        {
                            case 0x3C:   // '<'
                                    {
                                        try
                                        {
                                            // DTDs are prohibited and no resolver is set, so no
                                            // external entities or documents are loaded while
                                            // parsing.
                                            var settings = new System.Xml.XmlReaderSettings() { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };
                                            System.Xml.Linq.XElement xEl;
                                            using (var reader = System.Xml.XmlReader.Create(filePath, settings))
                                            {
                                                xEl = System.Xml.Linq.XElement.Load(reader);
                                            }

                                            // The data is expected under
                                            // TendonDucts/TendonDuctsOnCssEdge. If either element
                                            // is missing, barString stays null and the import does
                                            // nothing.
                                            xEl = xEl.Element("TendonDucts");
                                            if (xEl != null)
                                            {
                                                xEl = xEl.Element("TendonDuctsOnCssEdge");
                                                if (xEl != null)
                                                {
                                                    barString = xEl.ToString();
                                                    // The wrapper tags are stripped so that only the
                                                    // inner content goes to line parsing.
                                                    barString = barString.Replace("<TendonDuctsOnCssEdge>", string.Empty);
                                                    barString = barString.Replace("</TendonDuctsOnCssEdge>", string.Empty); //Remove TendonDuctsOnCssEdge tags
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            barString = UI.Concrete.ServicePoint.Properties.Resources.ReadLongReinfFromFileError + "\n" + ex.Message;
                                            // The message is capped at 512 characters plus "..."
                                            // to keep the message box readable.
                                            if (barString.Length > 512)
                                            {
                                                barString = barString.Substring(0, 512) + "...";
                                            }

                                            MessageBox.Show(barString);
                                            // barString is reset so that a failed XML read imports
                                            // nothing.
                                            barString = null;
                                        }
                                    }

                                    break;
                            default:    // text file
                                {
                                    barString = System.IO.File.ReadAllText(filePath);
                                }

                                break;
                        }

                        // Leaves the loop after the first printable character, because the whole
                        // file was already read by the chosen branch.
                        break;
                    }
                    else
                    {
                        sr.Read();
                    }
                }
            }

            if (barString != null)
            {
                List<TendonDuctCreatorOnCssEdge> oldLayers = new List<TendonDuctCreatorOnCssEdge>((this.DataContext as TendonDuctCreatorOnCssEdgeCollection).Layers);
                try
                {
                    string[] lines = Common.StringHelper.ParseLine(barString);
                    if (lines != null)
                    {
                        TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
                        // Existing layers are removed before parsing. A bad line ends the
                        // reading and the earlier layers are put back.
                        collection.Layers.Clear();
                        // Clearing the selection first keeps it from pointing into the removed
                        // rows.
                        this.grid.SelectedIndex = -1;
                        UnitConversionConverter unitLen = new UnitConversionConverter();
                        foreach (string line in lines)
                        {
                            this.ParseBarLine(line, unitLen);
                        }

                        this.RewriteScene();
                    }
                }
                catch (System.IO.IOException ex)
                {
                    barString = UI.Concrete.ServicePoint.Properties.Resources.ReadLongReinfFromFileError + "\n" + ex.Message;
                    if (barString.Length > 512)
                    {
                        barString = barString.Substring(0, 512) + "...";
                    }

                    this.RestoreLayers(oldLayers);
                    MessageBox.Show(barString);
                }
                catch
                {
                    this.RestoreLayers(oldLayers);
                    MessageBox.Show(UI.Concrete.ServicePoint.Properties.Resources.ReadLongReinfFromFileError);
                }
            }
        }

        /// <summary>
        /// Puts back the layers that existed before an import and redraws the scene.
        /// </summary>
        /// <param name="oldLayers">The layers to put back.</param>
        private void RestoreLayers(List<TendonDuctCreatorOnCssEdge> oldLayers)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            collection.Layers.Clear();
            foreach (TendonDuctCreatorOnCssEdge layer in oldLayers)
            {
                collection.Layers.Add(layer);
            }

            this.grid.SelectedIndex = -1;
            this.RewriteScene();
        }

        /// <summary>
        /// Parses the tendon duct creator lines.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="unitLen">The unit length converter.</param>
        /// <exception cref="System.IO.IOException"/>
        private void ParseBarLine(string line, System.Windows.Data.IValueConverter unitLen)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            if (collection.CreateLayerFromImportLine(line, unitLen) == false)
            {
                // The failing line becomes the exception message shown to the user.
                throw new System.IO.IOException(line);
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the MaterialDuctCB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void MaterialDuctCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is UI.Common.DataModelComboBox)
            {
                int actInx = ((DataModelComboBox)sender).SelectedIndex;
                if (this.grid.CurrentCell.Item is TendonDuctCreatorOnCssEdge)
                {
                    (this.grid.CurrentCell.Item as TendonDuctCreatorOnCssEdge).MaterialDuct = actInx == 0 ? MaterialDuct.concrete : MaterialDuct.steel;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the NewRow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void NewRow(object sender, RoutedEventArgs e)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            // The new layer's position comes from the current selection, which is -1 when none is
            // selected. It then becomes both selected and current.
            this.grid.SelectedItem = collection.AddNewLayer(this.grid.SelectedIndex);
            this.grid.CurrentItem = this.grid.SelectedItem;
        }

        /// <summary>
        /// Handles the Click event of the DeleteRow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            // The row removed is the selected one, not necessarily the row whose "-" was clicked.
            collection.DeleteLayer(this.grid.SelectedItem as TendonDuctCreatorOnCssEdge);
        }

        /// <summary>
        /// Handles the Checked event of the CheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            RewriteScene();
        }

        /// <summary>
        /// Handles the Checked event of the DrawComponentEdgeNumbers control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void DrawComponentEdgeNumbers_Checked(object sender, RoutedEventArgs e)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            collection.DrawComponentEdgeNumbers = true;
            RewriteScene();
        }

        /// <summary>
        /// Handles the Unchecked event of the DrawComponentEdgeNumbers control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void DrawComponentEdgeNumbers_Unchecked(object sender, RoutedEventArgs e)
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            collection.DrawComponentEdgeNumbers = false;
            RewriteScene();
        }

        /// <summary>
        /// Gets the combo items.
        /// </summary>
        /// <returns>Items of combo for edge parameters with index of lines of comonent.</returns>
        private IList<string> GetComboItems()
        {
            TendonDuctCreatorOnCssEdgeCollection collection = this.DataContext as TendonDuctCreatorOnCssEdgeCollection;
            IList<string> names = new List<string>();
            if (collection.ReinfSection != null && collection.ReinfSection.CrossSection != null)
            {
                foreach (ICssComponent cssComp in collection.ReinfSection.CrossSection.Components.Items)
                {
                    IRegion2D region = null;
                    // Regions from RegionsCss take precedence, and the component's own geometry is
                    // the fallback when no entry exists.
                    if (collection.RegionsCss == null || !collection.RegionsCss.TryGetValue(cssComp.Id, out region) || region == null)
                    {
                        region = cssComp.Geometry;
                    }

                    for (int i = 1; i <= region.Outline.Segments.Count; i++)
                    {
                        // Labels are 1-based. With several components they read like "2 / 3",
                        // meaning component 2 and edge 3; with a single component they read "3".
                        string item = collection.MoreComponentCss ? (collection.ReinfSection.CrossSection.Components.Items.IndexOf(cssComp) + 1).ToString() + " / " : string.Empty;
                        item += i.ToString();

                        names.Add(item);
                    }
                }
            }

            return names;
        }
        #endregion
    }
}
