/*
 * Shows a grid of longitudinal reinforcement layers for a beam or slab section, bound through
 * DataContext to a ReinfCreatorLayerBeamSlabCollection, next to a 2D drawing of the section with
 * those layers. On load, and each time a grid row loads, InitLayerData ties every layer to the
 * collection's section and fills in missing material and copied data; RewriteScene then rebuilds
 * the whole drawing. RewriteScene turns each layer into a uniform slab bar group through
 * CreateNewLayer, positions the bars against the section and draws them, marking the selected row
 * and optionally surrounding the section with dimension-line blocks. Grid edits, combo box
 * choices, row deletion, selection changes and the check box all end in RewriteScene, so the
 * drawing follows the collection's current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorLayerBeamSlabPresenter.xaml
    /// </summary>
    public partial class ReinfCreatorLayerBeamSlabPresenter : GALVENO.UI.Common.ObjectPresentationControl
    {
        # region Private variables
        /// <summary>
        /// Scene handed to the scene control; RewriteScene clears it or replaces it with the
        /// section block, so later calls clear whichever instance it holds.
        /// </summary>
        CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();

        /// <summary>
        /// presentation setup
        /// </summary>
        CrossSectionPresenterSetup cssSetup;

        /// <summary>
        /// presentation setup
        /// </summary>
        ReinfSectDrawingSetup drawingSetup;

        /// <summary>
        /// presentation setup
        /// </summary>
        SetupPresenter setupPresent;

        /// <summary>
        /// Passed to DrawBarsLayerDimensionLines together with the dimension setup from
        /// setupPresent when dimension lines are drawn for the selected layer.
        /// </summary>
        GALVENO.Services.Concrete.ReinforcedSection.IDimLinesSetting barDimLineSetting;
        #endregion Private variables


        public ReinfCreatorLayerBeamSlabPresenter()
        {
            InitializeComponent();
            // The setup objects are built once here and reused by every RewriteScene call, which
            // only updates their LcsRotation.
            sceneControl2D.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.Off;

            cssSetup = new CrossSectionPresenterSetup();
            drawingSetup = new ReinfSectDrawingSetup();
            setupPresent = new SetupPresenter();
            setupPresent.LableConcretePointsInReinfSection = DepictConcretePoint.FormworkPoints1;
            // Standard is the only option set on the dimension-line setting.
            barDimLineSetting = new DimLinesSetting()
            {
                Standard = true
            };
        }

        /// <summary>
        /// Returns the chosen path only if the user confirms the dialog and the file exists; a
        /// cancelled or closed dialog (ShowDialog false or null) and a missing file both give null.
        /// </summary>
        private static string OpenFile(string filter, string title)
        {
            Microsoft.Win32.OpenFileDialog OpenFileDialog = new Microsoft.Win32.OpenFileDialog();
            OpenFileDialog.Filter = filter;
            OpenFileDialog.Title = title;
            OpenFileDialog.Multiselect = false;
            bool? dsc = OpenFileDialog.ShowDialog();
            if (dsc.GetValueOrDefault() == true)
            {
                return System.IO.File.Exists(OpenFileDialog.FileName) ? OpenFileDialog.FileName : null;
            }
            else
            {
                return null;
            }
        }

        

        /// <summary>
        /// Layer data must be prepared before the first drawing, because CreateNewLayer reads each
        /// layer's material and diameter.
        /// </summary>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // default data
            InitLayerData();

            RewriteScene();
        }

        /// <summary>
        /// Init default layer data - like number of bars, bar spacing
        /// </summary>
        private void InitLayerData()
        {
            // DataContext must be a ReinfCreatorLayerBeamSlabCollection; with any other value the
            // cast gives null and the loop below throws.
            GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection creator = this.DataContext
                as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection;
            foreach (var layer in creator.Layers)
            {
                // Runs on every call, including each Grid_LoadingRow, so layers added later are
                // also bound to the current section, rotation and check member.
                layer.SetReinfSectionAndComponent(creator.ReinfSection, cssLibrary: 0, lcsRotation: creator.LcsRotation,
                mprlControler: creator.MprlControler, scaleIn0Request: null, scaleAngleRequest: null, scaleMatRequest: null,
                checkMember: creator.CheckMember, boundaryReinferment: creator.StandaloneRcs);
                // A null material marks a layer that has not been initialized yet; because a
                // material is assigned in this branch, the copy and the cover increase happen only
                // once per layer even though this method runs repeatedly.
                if (layer.LongReinfMaterial == null)
                {
                    layer.LongReinfMaterial = creator.LongReinfMaterial;
                    if (creator.Layers.Count > 1 && creator.Layers.IndexOf(layer) > 0) // copy data from the previous layer
                    {
                        // An explicit source index is used only when it lies between 0 and Count -
                        // 2; otherwise the layer just above it in the list is used. With three
                        // layers, the layer at index 2 with IndexLayerToCopy 5 copies index 1, and
                        // with IndexLayerToCopy 0 it copies index 0.
                        int indexLayerToCopy = (layer.IndexLayerToCopy >= 0 && layer.IndexLayerToCopy < creator.Layers.Count - 1) ? layer.IndexLayerToCopy 
                                                : creator.Layers.IndexOf(layer) - 1;
                        if (indexLayerToCopy >= 0)
                        {
                            GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab layerToCopy = creator.Layers[indexLayerToCopy];
                            layer.CopyData(layerToCopy);
                            // The source layer's material replaces the collection default set a
                            // few lines above.
                            layer.LongReinfMaterial = layerToCopy.LongReinfMaterial;
                            // The cover is raised by the source bar diameter so the new layer sits
                            // past the copied one; a cover of 30 after copying and a source
                            // diameter of 12 give 42.
                            layer.Cover += layerToCopy.LongReinfDiameter;
                        }
                    }
                }
            }

            // Selects the first layer when nothing is selected, so RewriteScene has a layer to
            // highlight.
            if (grid.SelectedItem == null && creator.Layers != null && creator.Layers.Count > 0)
            {
                grid.SelectedItem = creator.Layers.FirstOrDefault();
            }
        }

        /// <summary>
        /// Update layer data after changing begin of rectangular layer
        /// </summary>
        private void UpdateLayerData()
        {
            // default data
            GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection creator = this.DataContext
                as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection;
            foreach (var layer in creator.Layers)
            {
                // Fills in only the missing material, without the copying done by InitLayerData.
                if (layer.LongReinfMaterial == null)
                {
                    layer.LongReinfMaterial = creator.LongReinfMaterial;
                }
            }
        }

        /// <summary>
        /// Rewrite scene
        /// </summary>
        private void RewriteScene()
        {
            // If the collection has no section, the cleared scene is shown, leaving an empty
            // drawing.
            scene.ClearItems();

            GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection creator = this.DataContext
                    as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection;
            if (creator.ReinfSection != null)
            {
                CI.SceneDrw2D.Scene2D csBlock = new CI.SceneDrw2D.Scene2D();
                // Both setups must get the current rotation before the section and bars are drawn,
                // or the bars and the outline would be drawn with different rotations.
                cssSetup.LcsRotation = creator.LcsRotation;
                drawingSetup.LcsRotation = creator.LcsRotation;

                GALVENO.UI.Presentation2D.CrossSectionPresenter.PresentCrossSectionInDlg(creator.ReinfSection.CrossSection, csBlock, cssSetup, -1, true);

                // The selection is read before the loop; a layer is drawn as selected only when
                // the index is in range and the layer equals the selected item.
                int k = grid.SelectedIndex;
                object oldItem = grid.SelectedItem;
                IReinfBarsGroupBase selectedLayer = null;

                foreach (ReinfCreatorLayerBeamSlab layer in creator.Layers)
                {
                    var bars = CreateNewLayer(layer);
                    if (bars != null)
                    {
                        INonConformityInSection ncSect = creator.ConcSetup != null ? new NonConformityInSection() : null; // do not remove NCs!
                        // Layers whose bar positions cannot be computed are skipped, so an invalid
                        // row simply disappears from the drawing instead of stopping the others.
                        if (bars.UpdateBarsPositions(creator.ReinfSection, false, creator.ConcSetup, ncSect))
                        {
                            // Every drawn layer is maroon except the selected one, which is red
                            // and kept in selectedLayer for the dimension lines.
                            Color color = Colors.Maroon;
                            if (k >= 0 && k < creator.Layers.Count)
                            {
                                if (oldItem != null && layer.Equals(oldItem))
                                {
                                    color = Colors.Red;
                                    selectedLayer = bars;
                                }
                            }

                            // present bars
                            string dimTextErr = string.Empty;
                            // Any dimension error text from this call is not used here.
                            CI.SceneDrw2D.Scene2D block = ReinfSectionPresenter.PresentLongReinfLayer(creator.ReinfSection, bars, drawingSetup, color, false, ref dimTextErr);
                            // Each layer becomes a block inserted at the origin of the section
                            // block, so the bars share the section's coordinates.
                            csBlock.AddBlockInsert(block, 1, 0, new Point(), @"", null, @"");
                        }
                    }
                }

                CI.SceneDrw2D.Scene2D blockTop = null;
                CI.SceneDrw2D.Scene2D blockLeft = null;
                CI.SceneDrw2D.Scene2D blockRight = null;
                CI.SceneDrw2D.Scene2D blockBottom = null;
                // Dimension lines are drawn only when the option is on and the selected layer was
                // actually positioned and drawn.
                if (selectedLayer != null && creator.DrawActLayerDimLines)
                {
                    // dim lines
                    ReinfSectionPresenter.DrawBarsLayerDimensionLines(creator.ReinfSection, selectedLayer, csBlock,
                        setupPresent.CssPresenterSetup.DimensionSetup, barDimLineSetting, creator.LcsRotation,
                        ref blockTop, ref blockLeft, ref blockRight, ref blockBottom);
                    // present scene
                    CI.SceneDrw2D.Scene2D[,] arrays2 = new CI.SceneDrw2D.Scene2D[3, 3];
                    // A 3 by 3 grid places the section in the centre and the top, left, right and
                    // bottom dimension blocks around it; the corner cells stay null.
                    arrays2[0, 1] = blockTop;
                    arrays2[1, 0] = blockLeft;
                    arrays2[1, 1] = csBlock;
                    arrays2[1, 2] = blockRight;
                    arrays2[2, 1] = blockBottom;

                    double scenesDistance = BaseObjectPresenter.GetScenesDistance();
                    scene.AddBlockInsertGrid(arrays2, 0, new Point(), scenesDistance,
                        CI.SceneDrw2D.Scene2D.BlockInsertStack.Orientation.Both);
                }
                else
                {
                    // Without dimension lines the section block itself becomes the displayed
                    // scene.
                    scene = csBlock;
                }
            }

            // Every path, including the one with no section, ends by handing the scene to the
            // control and zooming to fit it.
            sceneControl2D.PresenterScene.RewriteScene(scene, true);
            sceneControl2D.PresenterScene.ZoomAll(3);
        }

        /// <summary>
        /// Creates new layer
        /// </summary>
        /// <param name="layer">layer to create</param>
        /// <returns>created bars group or null if input layer is not valid</returns>
        private ReinfBarsGroupBase CreateNewLayer(ReinfCreatorLayerBeamSlab layer)
        {
            ReinfBarsGroupBase newBars = null;
            // Takes the section from the collection in DataContext and passes it as the observer
            // to the group and to every bar.
            IReinforcedSectionObserver sectObserver = ((this.DataContext as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection).ReinfSection as IReinforcedSectionObserver);

            // LayerReinfUnderside maps to side 0; every other layer type maps to side 2.
            int side = (layer.TypeLayer == SlabReinfLayer.LayerReinfUnderside) ?  0 : 2;
            // The layer is placed on the first component of the section's cross-section, so the
            // section needs at least one component or this line throws.
            BarTypePosLayerOnCssEdgeDist BarGroupType = new BarTypePosLayerOnCssEdgeDist((sectObserver as IReinforcedSection).CrossSection.Components.Items.FirstOrDefault().Id, side, true, true);
            // The layer's cover is applied with the LastBarEdge cover type.
            BarGroupType.LayerEdgeCover.CoverType = LayerCoverType.LastBarEdge;
            BarGroupType.LayerEdgeCover.InpValue = layer.Cover;

            // Create a bar group 
            newBars = new ReinfBarsGroupUniformSlab(BarGroupType, layer.LongReinfDiameter, layer.LongReinfMaterial, sectObserver as IReinforcedSectionObserver,
                layer.Distance, 1, false, layer.TypeFirstBarEdgeDist, layer.FirstBarEdgeDist);

            // Add bars to group
            int barCount = layer.GetNumBar(layer.Distance);
            // Bars are added with no positions; RewriteScene computes them later through
            // UpdateBarsPositions. A count of zero or less adds no bars.
            for (int i = 0; i < barCount; i++)
            {
                ReinfBarInGroup _bar = new ReinfBarInGroup(layer.LongReinfDiameter, layer.LongReinfMaterial, sectObserver as IReinforcedSectionObserver);
                newBars.Bars.Add(_bar);
            }

            return newBars;
        }

        #region Client events handlers

        /// <summary>
        /// Handles event grid row edit ending
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_RowEditEnding(object sender, System.Windows.Controls.DataGridRowEditEndingEventArgs e)
        {
            // Redraws after a row edit finishes so the drawing shows the edited values.
            this.RewriteScene();
        }

        /// <summary>
        /// Handles event grid cell edit ending
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_CellEditEnding(object sender, System.Windows.Controls.DataGridCellEditEndingEventArgs e)
        {
            // Redraws after each cell edit as well, not only after the whole row.
            this.RewriteScene();
        }

        /// <summary>
        /// Handles event grid loading row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Runs for every row the grid loads, so a newly added layer is initialized before the
            // redraw that follows.
            this.InitLayerData();
            this.RewriteScene();
        }

        /// <summary>
        /// Handles event combo box selection change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TypeLayerSurfaceCB_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (sender is GALVENO.UI.Common.DataModelComboBox)
            {
                int sel = (sender as GALVENO.UI.Common.DataModelComboBox).SelectedIndex;
                // Applies the choice to the item of the grid's current cell, not to the selected
                // item.
                if ((((grid as System.Windows.Controls.DataGrid).CurrentCell.Item is GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab)))
                {
                    GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab reinf = 
                        (grid as System.Windows.Controls.DataGrid).CurrentCell.Item as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab;
                    // Only indexes 0 and 1 change the layer; any other index, such as -1 when the
                    // selection is cleared, leaves it unchanged and skips the redraw.
                    if (sel >= 0 && sel < 2)
                    {
                        // sel == 0 --> TopSurface
                        // sel == 1 --> BottomSurface
                        reinf.TypeLayer = (sel == 0) ? SlabReinfLayer.LayerReinfUpperSide :
                            SlabReinfLayer.LayerReinfUnderside;

                        this.RewriteScene();
                    }
                }
            }
            
        }

        /// <summary>
        /// Handles event combo box selection change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TypeFirstBarEdgeDistCB_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (sender is GALVENO.UI.Common.DataModelComboBox)
            {
                int sel = (sender as GALVENO.UI.Common.DataModelComboBox).SelectedIndex;
                if ((((grid as System.Windows.Controls.DataGrid).CurrentCell.Item is GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab)))
                {
                    GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab reg =
                        (grid as System.Windows.Controls.DataGrid).CurrentCell.Item as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab;
                    GALVENO.Services.Concrete.ReinforcedSection.TypeFirstBarEdgeDist oldType = reg.TypeFirstBarEdgeDist;

                    // Indexes 0, 1 and 2 map to HardValue, CalculateByClearSpacing and
                    // CalculateByCover; any other index keeps the old type.
                    if (sel == 0)
                    {
                        reg.TypeFirstBarEdgeDist = GALVENO.Services.Concrete.ReinforcedSection.TypeFirstBarEdgeDist.HardValue;
                    }
                    else if (sel == 1)
                    {
                        reg.TypeFirstBarEdgeDist = GALVENO.Services.Concrete.ReinforcedSection.TypeFirstBarEdgeDist.CalculateByClearSpacing;
                    }
                    else if (sel == 2)
                    {
                        reg.TypeFirstBarEdgeDist = GALVENO.Services.Concrete.ReinforcedSection.TypeFirstBarEdgeDist.CalculateByCover;
                    }

                    // Redraws only when the type really changed, which avoids a rebuild when the
                    // combo box repeats the current value.
                    if (oldType != reg.TypeFirstBarEdgeDist)
                    {
                        this.RewriteScene();
                    }
                }
            }
            
        }

        /// <summary>
        /// Handles event grid begin edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_BeginningEdit(object sender, System.Windows.Controls.DataGridBeginningEditEventArgs e)
        {
            // The check applies only to rows bound to a layer; other rows are left alone.
            GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab reg =
                       e.Row.Item as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab;
            if (reg != null)
            {
                // disable edit of first bar edge dist
                if (e.Column.SortMemberPath == @"FirstBarEdgeDist" &&
                   reg.TypeFirstBarEdgeDist != GALVENO.Services.Concrete.ReinforcedSection.TypeFirstBarEdgeDist.CalculateByCover) {
                    // The column is matched by its SortMemberPath string, so renaming that path in
                    // the XAML makes FirstBarEdgeDist editable for every type.
                    e.Cancel = true;
                }

                // Marks the input event that started the edit as handled for every layer row,
                // whether or not the edit was cancelled.
                e.EditingEventArgs.Handled = true;
            }
        }

        // Event new row handler
        private void NewRow(object sender, RoutedEventArgs e)
        {
            GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection col
                        = this.DataContext as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection;
            // The new layer is inserted relative to the current selection index, which is -1 when
            // nothing is selected, and becomes both the selected and the current item. No redraw
            // happens here.
            grid.SelectedItem = col.AddNewLayer(grid.SelectedIndex);

            grid.CurrentItem = grid.SelectedItem;
        }

        // Event delete row handler
        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection col
                        = this.DataContext as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection;
            // Deletes the selected item, which is null when nothing is selected, then redraws
            // without that layer.
            col.DeleteLayer(grid.SelectedItem as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlab);

            this.RewriteScene();
        }

       
        private void Grid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Clearing the selection (index -1) keeps the previous drawing instead of redrawing.
            if (grid.SelectedIndex >= 0)
            {
                this.RewriteScene();
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Only triggers a redraw; RewriteScene reads collection options such as
            // DrawActLayerDimLines again on every call.
            this.RewriteScene();
        }
        #endregion Client events handlers
    }
}
