/*
 * Lets the user define tendon layers along cross-section edges in an editable grid and shows them
 * in a 2D preview of the reinforced section. The DataContext is a
 * TendonCreatorOnCssEdgeCollection: its layers are grid rows and its section, regions and flags
 * drive the drawing. Almost every edit, selection or check event ends in RewriteScene. That method
 * rebuilds tendon and duct bar groups from each row, lets them place their bars, collects
 * non-conformity messages and composes the picture. Layers can also be replaced by importing a
 * file. An XML wrapper is unpacked first, and on a parse failure the earlier rows are put back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Math;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Microsoft.Win32;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for TendonOnEdgePresenter.xaml
    /// </summary>
    public partial class TendonOnEdgePresenter : ObjectPresentationControl
    {
        /// <summary>
        /// Composed scene handed to the scene control; RewriteScene clears it and refills it with a
        /// 3x3 grid of the main scene and the dimension scenes.
        /// </summary>
        Scene2D scene = new Scene2D();
        /// <summary>
        /// Index last chosen in an edge combo box; only EdgeCompCB_SelectionChanged writes it.
        /// </summary>
        int actCompEdge;
        /// <summary>
        /// True once the edge-type columns have been inserted into the grid.
        /// </summary>
        bool edgeColumnsInserted;
        /// <summary>
        /// Setup for drawing the cross-section outline; its LcsRotation is refreshed from the
        /// collection on every RewriteScene.
        /// </summary>
        CrossSectionPresenterSetup cssSetup;
        /// <summary>
        /// Drawing setup used for every tendon and duct layer block; its LcsRotation is also
        /// refreshed on each redraw.
        /// </summary>
        ReinfSectDrawingSetup drawingSetup;
        /// <summary>
        /// Supplies the dimension setup used when dimension lines are drawn for the selected layer.
        /// </summary>
        SetupPresenter setupPresent;
        /// <summary>
        /// Dimension-line setting passed with the dimension setup when the selected layer's
        /// dimension lines are drawn.
        /// </summary>
        IDimLinesSetting barDimLineSetting;

        public TendonOnEdgePresenter()
        {
            InitializeComponent();

            // The preview shows no coordinate symbol.
            sceneControl2D.PresenterScene.CoordShapeFlag = ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.NoCoord;

            setupPresent = new SetupPresenter();
            // Concrete points in the reinforced section are labelled by their numbers.
            setupPresent.LableConcretePointsInReinfSection = DepictConcretePoint.ConcretePointNumer;
            cssSetup = new CrossSectionPresenterSetup();
            drawingSetup = new ReinfSectDrawingSetup();

            barDimLineSetting = new DimLinesSetting() { Standard = true };
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fills in whatever each layer lacks before the first drawing, adds the
            // edge-type grid columns once and then draws. It reads the collection from DataContext
            // without a null check.
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
            IList<string> items = GetComboItems();
            // Region outlines from RegionsCss take precedence when present; otherwise the lowest
            // edge is searched on the reinforced section itself.
            IList<IRegion2D> regionCss = creator.RegionsCss != null ? creator.RegionsCss.Values.ToList() : null;
            int iLineLow = regionCss != null ? LongReinfLayerCreator.FindLowerCrossSectionEdge(regionCss) : LongReinfLayerCreator.FindLowerCrossSectionEdge(creator.ReinfSection);

            foreach (TendonCreatorOnCssEdge layer in creator.Layers)
            {
                // Layers with no material take the collection's tendon material.
                if (layer.TendonMaterial == null)
                {
                    layer.TendonMaterial = creator.TendonMaterial;
                }
                // An empty edge list gets the full component/edge label list from GetComboItems,
                // so the edge combo box has choices.
                if (layer.CompEdgeCollection.Count < 1)
                {
                    foreach (string item in items)
                    {
                        layer.CompEdgeCollection.Add(item);
                    }
                }
                // Layers not yet tied to a section are bound to the collection's section and its
                // LCS rotation.
                if (layer.ReinfSection == null)
                {
                    layer.SetReinfSectionAndComponent(creator.ReinfSection, creator.LcsRotation);
                }

                // Every layer's edge index is set to the lowest edge, replacing any index it
                // already had.
                layer.IndexCompEdge = iLineLow;
            }

            // The flag keeps repeated Loaded events from inserting the columns again. Arc-only
            // sections get only the end-type column, line-only sections get left and right cover
            // columns, and mixed sections get both kinds.
            if (!this.edgeColumnsInserted && creator.ExistOnlyArcEdges())
            {
                this.grid.Columns.Insert(10, new TendonColumnsPresenter(null).TypeEnds);
            }
            else if (!this.edgeColumnsInserted && creator.ExistOnlyLineEdges())
            {
                this.grid.Columns.Insert(10, new TendonColumnsPresenter(null).LeftEdgeCover);
                this.grid.Columns.Insert(11, new TendonColumnsPresenter(null).RightEdgeCover);
            }
            else if (!this.edgeColumnsInserted)
            {
                this.grid.Columns.Insert(10, new TendonColumnsPresenter(this).LeftRightCover);
                this.grid.Columns.Insert(12, new TendonColumnsPresenter(null).TypeEnds);
            }

            this.edgeColumnsInserted = true;

            // When nothing is selected, or the index is set but the item is missing while layers
            // exist, the first layer is selected so a layer can be highlighted.
            if (grid.SelectedIndex < 0 || ((grid.SelectedItem == null) && (creator.Layers != null) && (creator.Layers.Count > 0)))
            {
                grid.SelectedItem = creator.Layers.FirstOrDefault();
            }

            // With more than one component the header reads as component and edge; otherwise it
            // names only the edge.
            edgeComponent.Header = (creator.MoreComponentCss ? Properties.Resources.Component + " / " + Properties.Resources.Edge : Properties.Resources.Edge);

            RewriteScene();
        }

        public void RewriteScene()
        {
            // The previous composed content is removed; the main scene and the four optional
            // dimension scenes are built fresh below.
            scene.ClearItems();
            Scene2D mainScene = new Scene2D();
            Scene2D topDimensionScene = null;
            Scene2D bottomDimensionScene = null;
            Scene2D rightDimensionScene = null;
            Scene2D leftDimensionScene = null;
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;

            // All three setups must share the collection's LCS rotation so the outline, bar layers
            // and dimension lines are drawn in the same orientation.
            setupPresent.CssPresenterSetup.LcsRotation = creator.LcsRotation;
            cssSetup.LcsRotation = creator.LcsRotation;
            drawingSetup.LcsRotation = creator.LcsRotation;

            // Without a reinforced section no outline is drawn, but the layer loop below still
            // runs.
            if (creator.ReinfSection != null)
            {
                CrossSectionPresenter.PresentCrossSectionInDlg(creator.ReinfSection.CrossSection, mainScene, cssSetup, -1);
                // Edge numbers are drawn only when the user has asked for them and region outlines
                // exist.
                if (creator.DrawComponentEdgeNumbers == true && creator.RegionsCss != null)
                {
                    CrossSectionPresenter.LabelRegionsEdges(creator.RegionsCss.Values.ToList(), cssSetup.LcsRotation, mainScene);
                }
            }

            // Gathers non-conformity descriptions from all layers, separated by newlines.
            string statusText = string.Empty;

            // Selection is captured once so each layer in the loop can be compared against the
            // same selected item.
            int iSelIndex = grid.SelectedIndex;
            object obSel = grid.SelectedItem;

            foreach (TendonCreatorOnCssEdge layer in creator.Layers)
            {
                // Both groups are built from the row. The duct group is null when the row has no
                // duct.
                ReinfBarsGroupBase tendonLay = CreateNewTendonLayer(layer);
                ReinfBarsGroupBase tendonDuctLay = CreateNewTendonDuctLayer(layer);

                // Non-conformities are gathered only when the collection has a concrete setup;
                // otherwise null is passed to the position updates.
                INonConformityInSection nConformityEval = creator.ConcSetup != null ? new NonConformityInSection() : null;

                bool bChanged = false;
                // Ducts are placed first. When placement succeeds, the number of ducts that fit
                // becomes the layer's count, and the tendon group is trimmed to it next.
                if (tendonDuctLay != null)
                {
                    if (tendonDuctLay.UpdateBarsPositions(creator.ReinfSection, false, creator.ConcSetup, nConformityEval))
                    {
                        bChanged = true;
                        layer.NumberInLayer = tendonDuctLay.NumberOfBars;
                    }
                }

                bool bChanged2 = false;
                if (tendonLay != null)
                {
                    // If the tendon group holds more bars than the layer count, possibly reduced
                    // by the duct step, the extra bars are removed before placement.
                    if (layer.NumberInLayer != tendonLay.NumberOfBars)
                    {
                        tendonLay.RemoveOverBars(layer.NumberInLayer, creator.ReinfSection);
                    }

                    // When the tendons fit fewer bars than the ducts, the ducts are trimmed to
                    // match and placed again. bChanged then takes that second result, so the ducts
                    // are only drawn if the re-placement succeeds.
                    if (tendonLay.UpdateBarsPositions(creator.ReinfSection, false, creator.ConcSetup, nConformityEval))
                    {
                        bChanged2 = true;
                        if (tendonDuctLay != null && tendonLay.NumberOfBars != tendonDuctLay.NumberOfBars)
                        {
                            tendonDuctLay.RemoveOverBars(tendonLay.NumberOfBars, creator.ReinfSection);
                            bChanged = tendonDuctLay.UpdateBarsPositions(creator.ReinfSection, false, creator.ConcSetup, nConformityEval);
                        }
                    }
                }

                // Ducts are added to the scene before tendons, so tendons are drawn on top of
                // their ducts.
                if (tendonDuctLay != null && bChanged)
                {
                    string statLayer = string.Empty;

                    mainScene.AddBlockInsert(ReinfSectionPresenter.PresentLongReinfLayer(creator.ReinfSection,
                    tendonDuctLay, drawingSetup, System.Windows.Media.Colors.Black, System.Windows.Media.Colors.WhiteSmoke, false, ref statLayer, false), 1, 0, new Point(), "");
                }
                if (tendonLay != null && bChanged2)
                {
                    // Tendons with a duct are drawn medium blue and those without in blue. The
                    // selected layer overrides both with red.
                    System.Windows.Media.Color col = layer.AddDuct
                        ? System.Windows.Media.Colors.MediumBlue
                        : System.Windows.Media.Colors.Blue;
                    // The index check guards against a stale selection left over from before the
                    // layers changed; the item comparison picks the selected row.
                    if (iSelIndex >= 0 && iSelIndex < creator.Layers.Count && obSel != null && layer.Equals(obSel))
                    {
                        col = System.Windows.Media.Colors.Red;
                        if (creator.DrawActLayerDimLines)
                        {
                            // Only the selected layer can fill the four dimension scenes, which
                            // stay null otherwise and leave empty cells in the grid below.
                            ReinfSectionPresenter.DrawBarsLayerDimensionLines(creator.ReinfSection, tendonLay, mainScene,
                                setupPresent.CssPresenterSetup.DimensionSetup, barDimLineSetting, creator.LcsRotation, ref topDimensionScene,
                                ref bottomDimensionScene, ref rightDimensionScene, ref leftDimensionScene);
                        }
                    }
                    string statLayer = string.Empty;

                    mainScene.AddBlockInsert(ReinfSectionPresenter.PresentLongReinfLayer(creator.ReinfSection,
                    tendonLay, drawingSetup, col, false, ref statLayer, false), 1, 0, new Point(), "");

                    // The layer count is written back from the placed tendon group, so the grid
                    // shows how many tendons actually fit.
                    layer.NumberInLayer = tendonLay.NumberOfBars;
                }

                // Each non-conformity is looked up by purpose in the concrete setup to get its
                // description.
                if (nConformityEval != null && nConformityEval.Items.Count > 0)
                {
                    foreach (INonConformity nonCon in nConformityEval.Items)
                    {
                        if (nonCon == null)
                            continue;

                        INonConformityIssue ncis = creator.ConcSetup.NonConformity.GetNonConformityIssue(nonCon.Purpose);

                        // With several layers each message is prefixed with the Line resource text
                        // and the layer's 1-based position, e.g. the second of three layers gives
                        // that text, " 2 : " and the description; a single layer gets no prefix.
                        string prefLayer = creator.Layers.Count > 1? Properties.Resources.Line +" " + (creator.Layers.IndexOf(layer) + 1) + " : " : string.Empty;
                        statusText = (statusText.Length == 0) ? prefLayer + ncis.Description : statusText + "\n" + prefLayer + ncis.Description;
                    }

                }
            }

            // Main scene in the centre, with dimension scenes above, left, right and below; corner
            // cells stay null.
            Scene2D[,] sceneArrray = new Scene2D[3, 3];
            sceneArrray[0, 1] = topDimensionScene;
            sceneArrray[1, 0] = leftDimensionScene;
            sceneArrray[1, 1] = mainScene;
            sceneArrray[1, 2] = rightDimensionScene;
            sceneArrray[2, 1] = bottomDimensionScene;

            // Cells are spaced by the common scene distance and stacked from top to bottom.
            double dist = BaseObjectPresenter.GetScenesDistance();
            this.scene.AddBlockInsertGrid(sceneArrray, 0, new System.Windows.Point(), dist, Scene2D.BlockInsertStack.Orientation.TopDown);


            // The status area is shown only when there is text, and it is sized to the grid width;
            // the text width is taken only when the grid is wider than 10 so it never goes
            // negative.
            this.statusText.Text = statusText;
            this.statusText.Visibility = statusText.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
            this.statusTextBorder.Visibility = statusText.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
            this.statusText.Width = this.grid.ActualWidth > 10 ? this.grid.ActualWidth - 10 : this.statusText.Width;
            this.statusTextBorder.Width = this.grid.ActualWidth;

            // The composed scene replaces the control's content and the view is zoomed to fit it.
            sceneControl2D.PresenterScene.RewriteScene(scene, true);
            sceneControl2D.PresenterScene.ZoomAll();
        }

        private ReinfBarsGroupBase CreateNewTendonLayer(TendonCreatorOnCssEdge layer)
        {
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
            ReinfBarsGroupBase rgb = null;
            IReinforcedSectionObserver observer = creator.ReinfSection as IReinforcedSectionObserver;
            // With a duct, every cover is increased by half the difference between duct and tendon
            // diameter, so a tendon keeps the cover measured to its duct. E.g. duct 0.08 and
            // tendon 0.05 give 0.015 added to each cover; without a duct nothing is added.
            double dDuct = layer.AddDuct ? (layer.TendonDuctDiameter - layer.TendonDiameter) / 2 : 0;

            BarTypePos barPos = null;
            // On an arc edge an unset end position defaults to BarOnEdgeInside; arc placement
            // takes the edge cover but no left or right cover.
            if (layer.IsEdgeArced(observer as IReinforcedSection))
            {
                layer.EndBarsPos = (layer.EndBarsPos == EndBarPosition.Unknown) ? EndBarPosition.BarOnEdgeInside : layer.EndBarsPos;
                barPos = new BarTypePosLayerOnCssArcEdge(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp,
                    layer.EdgeCover + dDuct, layer.EndBarsPos);
            }
            else
            {
                // Straight edges have no end position. Left and right covers apply, and the
                // placement class depends on whether the section is a pure polygon.
                layer.EndBarsPos = EndBarPosition.Unknown;
                if (!creator.PurePolygon)
                {
                    barPos = new BarTypePosLayerOnPureCssEdgeInclCover(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp,
                        layer.EdgeCover + dDuct, layer.LeftEdgeCover + dDuct, layer.RightEdgeCover + dDuct, false, false);
                }
                else
                {
                    barPos = new BarTypePosLayerOnCssEdgeInclCover(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp,
                 layer.EdgeCover + dDuct, layer.LeftEdgeCover + dDuct, layer.RightEdgeCover + dDuct, false, false);
                }
            }

            // Tendon layers use MinBarDistDiam 2.0 and MinBarDist 0.02, twice the duct layer's 1.0
            // and 0.01.
            barPos.MinBarDistDiam = 2.0;
            barPos.MinBarDist = 0.02;

            rgb = new TendonLayerUniform(barPos, layer.TendonMaterial, layer.NumStrandsInTendon, layer.PrestressingOrder,
                layer.InclinationXZ, layer.InclinationXY, -1, observer, 0, false);

            // One tendon bar per NumberInLayer is added without a position; RewriteScene places
            // them through UpdateBarsPositions.
            for (int i = 0; i < layer.NumberInLayer; i++)
            {
                TendonBar bar = new TendonBar(layer.TendonMaterial, layer.NumStrandsInTendon, layer.PrestressingOrder,
                    layer.InclinationXZ, layer.InclinationXY, layer.AddDuct, observer);
                rgb.Bars.Add(bar);
            }

            return rgb;
        }

        private ReinfBarsGroupBase CreateNewTendonDuctLayer(TendonCreatorOnCssEdge layer)
        {
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
            ReinfBarsGroupBase rgb = null;
            // Returns null when the row has no duct, and RewriteScene then skips all duct steps.
            if (layer.AddDuct)
            {
                IReinforcedSectionObserver observer = creator.ReinfSection as IReinforcedSectionObserver;

                BarTypePos barPos = null;
                if (layer.IsEdgeArced(observer as IReinforcedSection))
                {
                    layer.EndBarsPos = (layer.EndBarsPos == EndBarPosition.Unknown) ? EndBarPosition.BarOnEdgeInside : layer.EndBarsPos;
                    // Duct placement uses the covers as entered, without the half-diameter offset
                    // added for tendons, so a duct lies at the cover distance and its tendon sits
                    // inside it.
                    barPos = new BarTypePosLayerOnCssArcEdge(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp, layer.EdgeCover, layer.EndBarsPos);
                }
                else
                {
                    layer.EndBarsPos = EndBarPosition.Unknown;
                    if (!creator.PurePolygon)
                    {
                        barPos = new BarTypePosLayerOnPureCssEdgeInclCover(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp,
                            layer.EdgeCover, layer.LeftEdgeCover, layer.RightEdgeCover, false, false);
                    }
                    else
                    {
                        barPos = new BarTypePosLayerOnCssEdgeInclCover(ComponentId(layer.IndexCssComponent), layer.IndexEdgeActComp,
                            layer.EdgeCover, layer.LeftEdgeCover, layer.RightEdgeCover, false, false);
                    }
                }
                barPos.MinBarDistDiam = 1.0;
                barPos.MinBarDist = 0.01;

                // One duct bar per NumberInLayer, with the row's duct diameter, duct material and
                // debonding flag.
                rgb = new TendonDuctLayerUniform(barPos, layer.TendonDuctDiameter, layer.MaterialDuct, observer, 0, false);

                for (int i = 0; i < layer.NumberInLayer; i++)
                {
                    TendonDuctBar bar = new TendonDuctBar(layer.TendonDuctDiameter, layer.MaterialDuct, layer.IsDebondingTube, observer);
                    rgb.Bars.Add(bar);
                }

            }
            return rgb;

        }

        /// <summary>
        /// Converts a component index into the component's Id. Returns -1 when there is no
        /// collection or section, or when the index is outside the component list.
        /// </summary>
        int ComponentId(int indexCssComponent)
        {
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
            if (creator != null && creator.ReinfSection != null
                && indexCssComponent >= 0 && indexCssComponent < creator.ReinfSection.CrossSection.Components.Items.Count)
            {
                return creator.ReinfSection.CrossSection.Components.Items[indexCssComponent].Id;
            }
            return -1;
        }

        private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Committing a row redraws the whole preview.
            RewriteScene();
        }

        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Duct diameter edits are first passed through CheckTendonDuctDiameter on the row; any
            // other column commit just redraws.
            if (e.Column.SortMemberPath == "TendonDuctDiameter" || e.Column.SortMemberPath == "TendonDuctDiameterPresent")
            {
                TendonCreatorOnCssEdge layer = e.Row.Item is TendonCreatorOnCssEdge ? e.Row.Item as TendonCreatorOnCssEdge : null;
                if (layer != null)
                {
                    layer.CheckTendonDuctDiameter();
                    RewriteScene();
                }

            }
            else
            {
                RewriteScene();
            }
        }

        /// <summary>
        /// Handles the LoadingRow event of the Grid control.
        /// </summary>
        /// <param name="sender"> The source of the event.</param>
        /// <param name="e"> The <see cref="DataGridRowEventArgs"/> instance containing the event data.</param>
        private void Grid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // New rows are filled in here as they appear. A row without material copies its
            // settings from a source row and triggers a redraw.
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
            IList<string> items = GetComboItems();
            IList<IRegion2D> regionCss = creator.RegionsCss != null ? creator.RegionsCss.Values.ToList() : null;
            int iLineLow = regionCss != null ? LongReinfLayerCreator.FindLowerCrossSectionEdge(regionCss) : LongReinfLayerCreator.FindLowerCrossSectionEdge(creator.ReinfSection);


            object row = e.Row.Item;
            if (row != null && row is TendonCreatorOnCssEdge)
            {
                TendonCreatorOnCssEdge layer = row as TendonCreatorOnCssEdge;
                // Rows without edge labels get the full label list so their combo box has choices.
                if (layer.CompEdgeCollection == null || layer.CompEdgeCollection.Count < 1)
                {
                    foreach (string item in items)
                    {
                        layer.CompEdgeCollection.Add(item);
                    }
                }
                if (layer.ReinfSection == null)
                {
                    layer.SetReinfSectionAndComponent(creator.ReinfSection, creator.LcsRotation);
                }
                if (layer.TendonMaterial == null)
                {
                    layer.TendonMaterial = creator.TendonMaterial;
                    // The source is IndexLayerToCopy when it falls in range, otherwise the
                    // preceding row. For the first row the result is -1, so only the collection's
                    // material is set.
                    int iLayerSrc = layer.IndexLayerToCopy >= 0 && layer.IndexLayerToCopy < creator.Layers.Count - 1
                        ? layer.IndexLayerToCopy : creator.Layers.IndexOf(layer) - 1;

                    if (iLayerSrc >= 0)
                    {
                        TendonCreatorOnCssEdge lastLayer = creator.Layers[iLayerSrc];
                        layer.TendonMaterial = lastLayer.TendonMaterial;
                        // The copy moves to the next edge, or back one edge when the source is on
                        // the last edge. E.g. with 5 labels a source index of 2 gives 3, and a
                        // source index of 4 also gives 3.
                        layer.IndexCompEdge = lastLayer.IndexCompEdge < layer.CompEdgeCollection.Count - 1 ? lastLayer.IndexCompEdge + 1 : lastLayer.IndexCompEdge - 1;
                        layer.NumberInLayer = lastLayer.NumberInLayer;

                        layer.NumStrandsInTendon = lastLayer.NumStrandsInTendon;
                        layer.PrestressingOrder = lastLayer.PrestressingOrder;
                        layer.InclinationXZ = lastLayer.InclinationXZ;
                        layer.InclinationXY = lastLayer.InclinationXY;
                        layer.AddDuct = lastLayer.AddDuct;
                        layer.TendonDuctDiameter = lastLayer.TendonDuctDiameter;
                        layer.TendonDuctDiameterPresent = lastLayer.TendonDuctDiameterPresent;

                        layer.EdgeCover = lastLayer.EdgeCover;
                        layer.LeftEdgeCover = lastLayer.LeftEdgeCover;
                        layer.RightEdgeCover = lastLayer.RightEdgeCover;

                        // The end position is copied only for arc edges, with an unset value
                        // defaulting to BarOnEdgeInside; straight edges are reset to Unknown.
                        if (layer.IsEdgeArced(creator.ReinfSection))
                        {
                            layer.EndBarsPos = (lastLayer.EndBarsPos == EndBarPosition.Unknown) ? EndBarPosition.BarOnEdgeInside : lastLayer.EndBarsPos;
                        }
                        else
                        {
                            layer.EndBarsPos = EndBarPosition.Unknown;
                        }

                        // The redraw runs only when a row was actually copied.
                        RewriteScene();
                    }
                }

            }
        }

        private void CssCompCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void EdgeCompCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox)
            {
                // The chosen index goes straight to the current row's edge index, and the preview
                // is redrawn only when it differs from the stored value.
                actCompEdge = (sender as DataModelComboBox).SelectedIndex;
                if (actCompEdge >= 0)
                {
                    if (grid.CurrentCell.Item is TendonCreatorOnCssEdge)
                    {
                        if ((grid.CurrentCell.Item as TendonCreatorOnCssEdge).IndexCompEdge != actCompEdge)
                        {
                            (grid.CurrentCell.Item as TendonCreatorOnCssEdge).IndexCompEdge = actCompEdge;
                            RewriteScene();
                        }
                    }
                }
            }
        }

        private void BarDistanceTypeCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only combo index 3 reacts: arc-edge rows then have their end position forced to
            // BarOnEdgeInside before the redraw.
            if (sender is DataModelComboBox && (sender as DataModelComboBox).SelectedIndex == 3)
            {
                if (grid.CurrentCell.Item is TendonCreatorOnCssEdge)
                {
                    TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
                    TendonCreatorOnCssEdge layer = grid.CurrentCell.Item as TendonCreatorOnCssEdge;
                    if (layer.IsEdgeArced(creator.ReinfSection))
                    {
                        layer.EndBarsPos = EndBarPosition.BarOnEdgeInside;
                    }
                }
                RewriteScene();
            }
        }

        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Redraws only while a row is selected, so the red highlight follows the selection.
            if (grid.SelectedIndex >= 0)
            {
                RewriteScene();
            }
        }

        /// <summary>
        /// Builds labels "1" to n, one per component of the section; the list is empty without a
        /// section.
        /// </summary>
        IList<string> GetComboCssComponentItems()
        {
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;

            IList<string> items = new List<string>();
            if (creator.ReinfSection != null && creator.ReinfSection.CrossSection != null)
            {
                int index = 1;
                foreach (var item in creator.ReinfSection.CrossSection.Components.Items)
                {
                    items.Add(index.ToString());
                    index++;
                }
            }
            return items;
        }

        /// <summary>
        /// Builds labels "1" to n, one per outline segment of the component at compInx. The list is
        /// empty without a section or when the index is not below the component count.
        /// </summary>
        IList<string> GetComboCompEdgeItems(int compInx)
        {
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;

            IList<string> items = new List<string>();
            if (creator.ReinfSection != null
                && creator.ReinfSection.CrossSection != null
                && compInx < creator.ReinfSection.CrossSection.Components.Items.Count)
            {
                ICssComponent comp = creator.ReinfSection.CrossSection.Components.Items[compInx];
                int index = 1;
                foreach (ISegment2D item in comp.Geometry.Outline.Segments)
                {
                    items.Add(index.ToString());
                    index++;
                }
            }
            return items;
        }

        private void DataModelCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Turning the duct on sets the strand count to 6 and gives a zero duct diameter
            // (within 1e-9) the tendon diameter. The shown duct diameter is then synced to the
            // stored one.
            if (grid.CurrentCell.Item is TendonCreatorOnCssEdge)
            {
                (grid.CurrentCell.Item as TendonCreatorOnCssEdge).AddDuct = true;
                (grid.CurrentCell.Item as TendonCreatorOnCssEdge).NumStrandsInTendon = 6;
                if ((grid.CurrentCell.Item as TendonCreatorOnCssEdge).TendonDuctDiameter.IsZero(1e-9))
                {
                    (grid.CurrentCell.Item as TendonCreatorOnCssEdge).TendonDuctDiameter = (grid.CurrentCell.Item as TendonCreatorOnCssEdge).TendonDiameter;
                }
                (grid.CurrentCell.Item as TendonCreatorOnCssEdge).TendonDuctDiameterPresent = (grid.CurrentCell.Item as TendonCreatorOnCssEdge).TendonDuctDiameter;
                RewriteScene();
            }
        }

        private void DataModelCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Turning the duct off sets the strand count back to 1 and clears the shown duct
            // diameter.
            if (grid.CurrentCell.Item is TendonCreatorOnCssEdge)
            {
                (grid.CurrentCell.Item as TendonCreatorOnCssEdge).AddDuct = false;
                (grid.CurrentCell.Item as TendonCreatorOnCssEdge).NumStrandsInTendon = 1;
                (grid.CurrentCell.Item as TendonCreatorOnCssEdge).TendonDuctDiameterPresent = null;
                RewriteScene();
            }
        }

        private void ClipboardDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Left and right covers cannot be edited on arc edges, and the duct diameter and
            // strand count columns are locked while the row has no duct.
            TendonCreatorOnCssEdge layer = e.Row.Item as TendonCreatorOnCssEdge;
            if (layer != null)
            {
                TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
                if (layer.IsEdgeArced(creator.ReinfSection))
                {
                    if (e.Column.SortMemberPath == "LeftEdgeCover" || e.Column.SortMemberPath == "RightEdgeCover")
                    {
                        e.Cancel = true;
                    }
                }

                if (e.Column.SortMemberPath == "TendonDuctDiameter" || e.Column.SortMemberPath == "TendonDuctDiameterPresent" || e.Column.SortMemberPath == "NumStrandsInTendon")
                {
                    if (e.Row.Item is TendonCreatorOnCssEdge && !(e.Row.Item as TendonCreatorOnCssEdge).AddDuct)
                    {
                        e.Cancel = true;
                    }
                }
                // The event that started the edit is marked handled whenever the row is a tendon
                // layer, even when the edit was cancelled.
                if (e.EditingEventArgs != null)
                {
                    e.EditingEventArgs.Handled = true;
                }
            }
        }

        private void ImportClick(object sender, RoutedEventArgs e)
        {
            // A null path means the dialog was cancelled or the file is gone, and nothing is
            // imported.
            string csv = OpenFile(Properties.Resources.ReadTendonFromFileFilter, Properties.Resources.ReadTendonFromFileTitle);
            if (csv != null)
            {
                this.ReadFile(csv);
            }
        }

        /// <summary>
        /// Single-file dialog; returns the chosen path only when the user confirms and the file
        /// exists, otherwise null.
        /// </summary>
        private static string OpenFile(string filter, string title)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = filter;
            dlg.Title = title;
            dlg.Multiselect = false;
            return ((dlg.ShowDialog() == true)
                && File.Exists(dlg.FileName)) ? dlg.FileName : null;
        }

        /// <summary>
        /// The first non-whitespace character decides the format: '&lt;' means XML, anything else
        /// means plain text read whole. An empty or all-whitespace file leaves xmlStr null and
        /// nothing changes.
        /// </summary>
        private void ReadFile(string filePath)
        {
            string xmlStr = null;
            //read first character to test if it is file with tendon
            using (StreamReader sr = new StreamReader(filePath))
            {
                int sign;
                while ((sign = sr.Peek()) > -1) // '-1' if the file is ended
                {
                    // Characters with codes up to 32 (space and control characters) are skipped
                    // one by one with Read.
                    if (sign > 32)   // '32' - for white chars
                    {
                        if (sign == '<')
                        {
                            try
                            {
                                System.Xml.Linq.XElement main;
                                // DTDs are ignored and no resolver is set, so no external
                                // resources are fetched while loading.
                                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                                using (XmlReader reader = XmlReader.Create(filePath, settings))
                                {
                                    main = System.Xml.Linq.XElement.Load(reader);
                                }
                                // Only Tendons/TendonsOnCssEdge under the root is used. If either
                                // element is missing, xmlStr stays null and the import does
                                // nothing.
                                main = main.Element("Tendons");
                                if (main != null)
                                {
                                    main = main.Element("TendonsOnCssEdge");
                                    if (main != null)
                                    {
                                        xmlStr = main.ToString();
                                        // The wrapper tags are removed so only the inner text is
                                        // left for line parsing.
                                        xmlStr = xmlStr.Replace("<TendonsOnCssEdge>", string.Empty);
                                        xmlStr = xmlStr.Replace("</TendonsOnCssEdge>", string.Empty);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // The error message is capped at 512 characters plus an ellipsis
                                // before it is shown; xmlStr is then nulled so no parsing follows.
                                xmlStr = Properties.Resources.ReadLongReinfFromFileError + "\n" + ex.Message;
                                if (xmlStr.Length > 512)
                                    xmlStr = xmlStr.Substring(0, 512) + "...";
                                MessageBox.Show(xmlStr);
                                xmlStr = null;
                            }
                        }
                        else
                        {
                            // Non-XML files are taken as text in their entirety.
                            xmlStr = File.ReadAllText(filePath);
                        }
                        // Stops after the first non-whitespace character, whichever branch ran.
                        break;
                    }
                    else
                    {
                        sr.Read(); // Consume the whitespace
                    }
                }
            }
            if (xmlStr != null)
            {
                // The current rows are copied into a separate list before anything is cleared, so
                // they can be put back if parsing fails.
                List<TendonCreatorOnCssEdge> oldLayers = new List<TendonCreatorOnCssEdge>((this.DataContext as TendonCreatorOnCssEdgeCollection).Layers);
                try
                {
                    string[] lines = StringHelper.ParseLine(xmlStr);
                    if (lines != null)
                    {
                        TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
                        // Existing layers are cleared and the selection reset before parsing. Rows
                        // are added line by line; an exception part way puts the earlier rows back.
                        creator.Layers.Clear();
                        this.grid.SelectedIndex = -1;
                        foreach (string line in lines)
                        {
                            // Each line becomes a layer through the collection, with fresh length
                            // and angle converters; a rejected line throws and aborts the rest.
                            ParseBarLine(line, new PLConverter(), new AngleConverter());
                        }
                        RewriteScene();
                    }
                }
                catch (IOException e)
                {
                    // A rejected line arrives here with the line text as the message. The old rows
                    // are restored and the message is shown, capped at 512 characters.
                    RestoreLayers(oldLayers);
                    xmlStr = Properties.Resources.ReadLongReinfFromFileError + "\n" + e.Message;
                    if (xmlStr.Length > 512)
                        xmlStr = xmlStr.Substring(0, 512) + "...";
                    MessageBox.Show(xmlStr);
                }
                catch
                {
                    // Any other failure also restores the old rows but shows only the generic read
                    // error.
                    RestoreLayers(oldLayers);
                    MessageBox.Show(Properties.Resources.ReadLongReinfFromFileError);
                }
            }
        }

        /// <summary>
        /// Puts back the layers that existed before an import and redraws the scene.
        /// </summary>
        private void RestoreLayers(List<TendonCreatorOnCssEdge> oldLayers)
        {
            // The selection is reset before redrawing so that no stale index refers to the
            // replaced rows.
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
            creator.Layers.Clear();
            foreach (TendonCreatorOnCssEdge layer in oldLayers)
            {
                creator.Layers.Add(layer);
            }
            this.grid.SelectedIndex = -1;
            RewriteScene();
        }
        private void ParseBarLine(string line, IValueConverter unitLen, IValueConverter unitAngle)
        {
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;
            // Throws IOException carrying the offending line when the collection cannot build a
            // layer from it; ReadFile catches it and restores the rows.
            if (!creator.CreateLayerFromImportLine(line, unitLen, unitAngle))
            {
                throw new IOException(line);
            }
        }

        private void ContainerBoundComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Redraws only while a row is selected.
            if (grid.SelectedIndex >= 0)
            {
                RewriteScene();
            }
        }

        private void grid_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            // Redraws when a row leaves the grid, e.g. after deletion, so removed layers disappear
            // from the preview.
            RewriteScene();
        }

        /// <summary>
        /// Duct material combo box selection change method. The selection is reverted when the tendon has no duct.
        /// </summary>
        /// <param name="sender">The control</param>
        /// <param name="e">Event arguments</param>
        private void MaterialDuctCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox)
            {
                // Index 0 stands for a metal duct and any other index for plastic. Without a duct
                // the combo box is set back to the row's stored material, so the material cannot
                // change.
                int selectedIndex = (sender as DataModelComboBox).SelectedIndex;
                if (grid.CurrentCell.Item is TendonCreatorOnCssEdge)
                {
                    TendonCreatorOnCssEdge tendon = grid.CurrentCell.Item as TendonCreatorOnCssEdge;
                    if (tendon.AddDuct)
                    {
                        tendon.MaterialDuct = (selectedIndex == 0) ? MaterialDuct.DuctMetal : MaterialDuct.DuctPlastic;
                    }
                    else
                    {
                        (sender as DataModelComboBox).SelectedIndex = tendon.MaterialDuct == MaterialDuct.DuctMetal ? 0 : 1;
                    }
                }
            }
        }
        private void NewRow(object sender, RoutedEventArgs e)
        {
            TendonCreatorOnCssEdgeCollection table = this.DataContext as TendonCreatorOnCssEdgeCollection;
            // The collection inserts the new layer relative to the selected index; the returned
            // layer is selected and made current so editing can start on it.
            grid.SelectedItem = table.AddNewLayer(grid.SelectedIndex);
            grid.CurrentItem = grid.SelectedItem;
        }

        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            TendonCreatorOnCssEdgeCollection table = this.DataContext as TendonCreatorOnCssEdgeCollection;
            // The selected row is handed to the collection for removal; the redraw comes from
            // UnloadingRow.
            table.DeleteLayer(grid.SelectedItem as TendonCreatorOnCssEdge);
        }

        private void EditableTextBlockControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving an editable text block redraws so typed values show at once.
            RewriteScene();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            RewriteScene();
        }

        private void DrawComponentEdgeNumbers_Checked(object sender, RoutedEventArgs e)
        {
            TendonCreatorOnCssEdgeCollection table = this.DataContext as TendonCreatorOnCssEdgeCollection;
            // The flag is stored on the collection because RewriteScene reads it from there.
            table.DrawComponentEdgeNumbers = true;
            RewriteScene();
        }

        private void DrawComponentEdgeNumbers_Unchecked(object sender, RoutedEventArgs e)
        {
            TendonCreatorOnCssEdgeCollection table = this.DataContext as TendonCreatorOnCssEdgeCollection;
            table.DrawComponentEdgeNumbers = false;
            RewriteScene();
        }

        /// <summary>
        /// Builds one label per outline segment of every component, taking each outline from
        /// RegionsCss by component Id and falling back to the component geometry. With several
        /// components labels read "component / edge", e.g. 4 and 3 edges give "1 / 1" to "1 / 4"
        /// then "2 / 1" to "2 / 3"; otherwise plain "1" to n.
        /// </summary>
        IList<string> GetComboItems()
        {
            TendonCreatorOnCssEdgeCollection creator = this.DataContext as TendonCreatorOnCssEdgeCollection;

            IList<string> items = new List<string>();
            if (creator.ReinfSection != null && creator.ReinfSection.CrossSection != null)
            {
                foreach (ICssComponent itemCss in creator.ReinfSection.CrossSection.Components.Items)
                {
                    IRegion2D regionCss = null;
                    if (creator.RegionsCss == null || !creator.RegionsCss.TryGetValue(itemCss.Id, out regionCss) || regionCss == null)
                    {
                        regionCss = itemCss.Geometry;
                    }
                    for (int i = 1; i <= regionCss.Outline.Segments.Count; i++)
                    {
                        // The component number is the component's 1-based position in the list,
                        // not its Id.
                        string item = creator.MoreComponentCss ? (creator.ReinfSection.CrossSection.Components.Items.IndexOf(itemCss) + 1).ToString() + " / " : string.Empty;
                        item += i.ToString();
                        items.Add(item);
                    }
                }
            }
            return items;
        }
    }
}
