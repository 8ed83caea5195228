/*
 * Lets the user edit the reinforcement layers of a two-way slab in a data grid, import layers from
 * a file and see them drawn in a 2D section preview. The DataContext is a
 * TwoWaySlabLayerCreatorCollection that every handler casts and uses as the one shared source of
 * layers, material and section. On load, InitLayerData fills each layer's cover-type choices and
 * material, copying data from an earlier layer where none is set. Each edit, selection change or
 * import then recalculates the covers that depend on an earlier layer before RewriteScene rebuilds
 * the preview. That preview is built on the object returned by cloning the collection's section,
 * with one bar group added per layer.
 */
using CI.ControlLibraryWpf;
using CI.DataModel;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for TwoWaySlabLayerPresenter.xaml
    /// </summary>
	public partial class TwoWaySlabLayerPresenter : ObjectPresentationControl
	{
        /// <summary>
        /// One scene object is kept for the control's lifetime; RewriteScene clears and refills it
        /// on every redraw instead of creating a new one.
        /// </summary>
        private CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();
        
    public TwoWaySlabLayerPresenter()
		{   
            InitializeComponent();
            this.sceneControl2D.PresenterScene.CoordShapeFlag = 0;
        }
        
        /// <summary>
        /// Returns the chosen path only when the dialog is confirmed and the file exists;
        /// cancelling or picking a missing file gives null, which ImportClick treats as "do
        /// nothing".
        /// </summary>
        private static string OpenFile(string filter, string title)
        {
            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
            fileDialog.Filter = filter;
            fileDialog.Title = title;
            fileDialog.Multiselect = false;

            if (fileDialog.ShowDialog() == true && File.Exists(fileDialog.FileName))
            {
                return fileDialog.FileName;
            }    
            return null;
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            TwoWaySlabLayerCreatorCollection localList =
                this.DataContext as TwoWaySlabLayerCreatorCollection;
            // edit/show columns depending on isWall flag
            if (localList.GetSlabType() == TwoWaySlabType.PlainWall ||
                localList.GetSlabType() == TwoWaySlabType.VerticalSlab ||
                localList.GetSlabType() == TwoWaySlabType.VerticalPrestressedSlab)
            {
                // Wall-like slab types (plain wall, vertical slab, vertical prestressed slab) get
                // the wall variant of the layer type column and all other types get the slab
                // variant, both inserted at the same grid position before the layer data is
                // prepared.
                grid.Columns.Insert(8, new TendonColumnsPresenter(null).TypeLayerWall);
            }
            else
            {
                grid.Columns.Insert(8, new TendonColumnsPresenter(null).TypeLayerSlab);
            }
            InitLayerData();
        }

        /// <summary>
        /// Prepares each layer in grid order, tracking whether a 1st-group or a shear layer of that
        /// kind has already been seen, because the first layer of a kind cannot take its cover from
        /// a previous layer and so gets a shorter cover list.
        /// </summary>
        private void InitLayerData()
        {
            TwoWaySlabLayerCreatorCollection layerCreator = this.DataContext as TwoWaySlabLayerCreatorCollection;
            bool first = true;  //slab from 1st group, countable by Cmin
            bool firstShearReinf = true;  //shear reinforcement from the 1st group
            foreach (TwoWaySlabLayerCreator item in layerCreator.Layers)
            {
                // Every layer is handed the collection's section on each call, also for layers
                // that were set up on an earlier call.
                item.SetReinfSection(layerCreator.ReinfSection);
                if (item.TypeLayerCover.Count < 1)
                {
                    foreach (string str in GetTypeCoverTypes(item, item.TypeLayer == SlabReinfLayer.LayersOf1stGr ? first : firstShearReinf))
                    {
                        item.TypeLayerCover.Add(str);
                    }
                    item.TypeLayerCoverInx = 0;
                }               
                if (item.LongReinfMaterial == null)
                {
                    item.LongReinfMaterial = layerCreator.LongReinfMaterial;

                    // Only layers after the first inherit data; the first layer just takes the
                    // collection's default material.
                    if (layerCreator.Layers.Count > 1 && layerCreator.Layers.IndexOf(item) > 0)
                    {
                        // A stored IndexLayerToCopy is used only when it is at least 0 and below
                        // Count - 1, otherwise the layer directly above is copied; for example
                        // with four layers and a layer at index 3 having IndexLayerToCopy = -1,
                        // copyIdx becomes 2, and with IndexLayerToCopy = 1 it becomes 1.
                        int copyIdx = item.IndexLayerToCopy >= 0 && item.IndexLayerToCopy < layerCreator.Layers.Count - 1 ? item.IndexLayerToCopy : layerCreator.Layers.IndexOf(item) - 1;
                        if (copyIdx >= 0)
                        {
                            TwoWaySlabLayerCreator prevLayer = layerCreator.Layers[copyIdx];
                            item.CopyData(prevLayer);
                            item.LongReinfMaterial = prevLayer.LongReinfMaterial;
                            // Cover index 0 or 1 means the cover is measured independently, so the
                            // copied cover is pushed out by the source layer's bar diameter to
                            // keep the new bars beside the copied ones instead of on top of them.
                            if (item.TypeLayerCoverInx <= 1)
                            {
                                item.Cover += prevLayer.MainReinfDiameter;
                            }
                        }
                    }
                }
                // The flag turns false after the first layer of that type and stays false, so only
                // the earliest 1st-group layer (and, on the next line, the earliest shear layer)
                // counts as first.
                first = first && item.TypeLayer == SlabReinfLayer.LayersOf1stGr ? false : first;
                firstShearReinf = firstShearReinf && item.TypeLayer == SlabReinfLayer.ShearReinf ? false : firstShearReinf;
            }
        }

        /// <summary>
        /// Runs after a layer type change: fills cover lists that were cleared and adjusts
        /// non-empty lists to match whether the layer is now the first of its kind, without copying
        /// data between layers as InitLayerData does.
        /// </summary>
        private void UpdateLayerData()
        {
            TwoWaySlabLayerCreatorCollection layerCreator = this.DataContext as TwoWaySlabLayerCreatorCollection;
            bool first = true;
            bool firstShearReinf = true;
            foreach (TwoWaySlabLayerCreator item in layerCreator.Layers)
            {
                if (item.LongReinfMaterial == null)
                {
                    item.LongReinfMaterial = layerCreator.LongReinfMaterial;
                }
                if (item.TypeLayerCover.Count < 1)
                {
                    foreach (string str in GetTypeCoverTypes(item, item.TypeLayer == SlabReinfLayer.LayersOf1stGr ? first : firstShearReinf))
                    {
                        item.TypeLayerCover.Add(str);
                    }
                    item.TypeLayerCoverInx = 0;
                }
                else
                {
                    // Here only ShearReinf layers use the shear flag; every other type,
                    // ShearReinf2 included, is checked against the 1st-group flag.
                    UpdateOneLayerData(item, item.TypeLayer == SlabReinfLayer.ShearReinf ? firstShearReinf : first);
                }

                first = first && item.TypeLayer == SlabReinfLayer.LayersOf1stGr ? false : first;
                firstShearReinf = firstShearReinf && item.TypeLayer == SlabReinfLayer.ShearReinf ? false : firstShearReinf;
            }
        }

        /// <summary>
        /// Update watched layer data because of overflow after layer cover type change
        /// </summary>
        /// <param name="layer">Watched layer</param>
        /// <param name="first">If layer is the first ofone reinforcement type</param>
        private void UpdateOneLayerData(TwoWaySlabLayerCreator layer, bool first)
        {
            // A layer that became first keeps just the two independent cover choices, and a
            // selection pointing at a removed entry (or at none) falls back to 0; for example a
            // list of four with index 3 ends as two entries with index 0.
            if (first && layer.TypeLayerCover.Count > 2)
            {
                for(int i = layer.TypeLayerCover.Count -1; i >= 2; i--)
                {
                    layer.TypeLayerCover.RemoveAt(i);
                }
                if (layer.TypeLayerCoverInx >= 2 || layer.TypeLayerCoverInx < 0)
                {
                    layer.TypeLayerCoverInx = 0;
                }
            }
            else if (!first && layer.TypeLayerCover.Count == 2)
            {
                IList<string> coversList = GetTypeCoverTypes(layer, first);
                for (int i = 2; i < coversList.Count(); i++)
                    layer.TypeLayerCover.Add(coversList[i]);
            }
        }

        private void RewriteScene()
        {
            this.scene.ClearItems();
            TwoWaySlabLayerCreatorCollection layerCreator = this.DataContext as TwoWaySlabLayerCreatorCollection;
            // Reinforcement is deleted from and rebuilt on the object returned by Clone, not on
            // the collection's ReinfSection itself.
            IReinforcedSection section = layerCreator.ReinfSection.Clone() as IReinforcedSection;
            section.DeleteAllReinforcement(true, true, true, true, true, true);
            foreach (TwoWaySlabLayerCreator item in layerCreator.Layers)
            {
                // 1st-group layers are placed with a different second argument than shear layers,
                // and each layer's depth is given as a positive total cover equal to its
                // LayerZPosition.
                IBarTypePos barTypePos = new BarTypePosLayerOnCssEdgeDist(
                        1, item.TypeLayer == SlabReinfLayer.LayersOf1stGr ? 2 : 0,
                        true, true);
                ((BarTypePosLayerOnCssEdgeDist)barTypePos).LayerEdgeCover.CoverType = LayerCoverType.TotalCoverPositive;
                ((BarTypePosLayerOnCssEdgeDist)barTypePos).LayerEdgeCover.InpValue = item.LayerZPosition;

                ReinfBarsGroupUniformTwoWaySlab group = new ReinfBarsGroupUniformTwoWaySlab(barTypePos, item.MainReinfDiameter, item.LongReinfMaterial, section,
                    TypeInputBars.Distance, item.Distance, item.TypeLayer, item.LayerAngle, item.ReinfLayerAttribute, item.TypeFirstBarEdgeDist, item.FirstBarEdgeDist);
                // Group ids follow grid order starting at 1, so the first row draws as group 1.
                group.Id = layerCreator.Layers.IndexOf(item) + 1;
                section.AddLongReinfGroupInReinfSection(group);
            }

            TwoWaySlabPresenter.Present(section, this.scene, new SetupPresenter(), new ReinfSectDrawingSetup());
            sceneControl2D.PresenterScene.RewriteScene(this.scene, true);
            sceneControl2D.PresenterScene.ZoomAll(3);
        }

        private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Covers that depend on a previous layer are recalculated before drawing so the
            // preview uses the edited values.
            UpdateLayersCover();
            RewriteScene();
        }

        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            UpdateLayersCover();
            RewriteScene();
        }

        private void Grid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Runs for every row the grid generates, so layer preparation and a full redraw repeat
            // per row; InitLayerData only fills lists and materials that are still empty.
            InitLayerData();
            RewriteScene();
        }

        private void TypeLayerCoverCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a selection change coming from a DataModelComboBox recalculates the dependent
            // covers; any other sender just redraws.
            if (sender is DataModelComboBox)
            {
                UpdateLayersCover();
            }
            RewriteScene();
        }

        /// <summary>
        /// Creates list of layer cover types
        /// </summary>
        /// <param name="layer">Layer</param>
        /// <param name="firstLayer">Is first layer (with first layer name 1st gr or shear reinf 1)</param>
        private IList<string> GetTypeCoverTypes(TwoWaySlabLayerCreator layer, bool firstLayer)
        {
            IList<string> coversList = new List<string>();

            if (layer.TypeLayer == SlabReinfLayer.ShearReinf2)
            {
                coversList.Add(Resources.ElevationZ);
            }
            else
            {
                coversList.Add(Resources.BarsCover);
                coversList.Add(Resources.AxialCover);
                if (!firstLayer)
                {
                    coversList.Add(Resources.LayerOnPrevious);
                    coversList.Add(Resources.AxialLayerOnPrevious);
                }
            }

            return coversList;
        }
        
        private void TypeLayerSurfaceCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox)
            {
                int selItem = (sender as DataModelComboBox).SelectedIndex;
                if (grid.CurrentCell.Item is TwoWaySlabLayerCreator)
                {
                    TwoWaySlabLayerCreator curValue = grid.CurrentCell.Item as TwoWaySlabLayerCreator;
                    // Index 0 selects the 1st group, 1 selects shear reinforcement and any higher
                    // index selects ShearReinf2.
                    if (selItem < 2)
                    {
                        if (curValue.TypeLayer == SlabReinfLayer.ShearReinf2)
                        {
                            // Leaving ShearReinf2 drops its single elevation entry so
                            // UpdateLayerData rebuilds the list with normal cover choices.
                            curValue.TypeLayerCover.Clear();
                        }

                        curValue.TypeLayer = selItem == 0 ? SlabReinfLayer.LayersOf1stGr : SlabReinfLayer.ShearReinf;
                    }
                    else
                    {
                        // Switching to ShearReinf2 clears the list unless the layer already is
                        // ShearReinf2 with at most one entry, so the elevation-only list is
                        // rebuilt when needed.
                        if (curValue.TypeLayer != SlabReinfLayer.ShearReinf2 || curValue.TypeLayerCover.Count > 1)
                        {
                            curValue.TypeLayerCover.Clear();
                        }

                        curValue.TypeLayer = SlabReinfLayer.ShearReinf2;
                    }
                    // Order matters: UpdateLayerData may rebuild lists and reset indexes to 0, and
                    // only after that can UpdateLayersCover find the layers whose cover still
                    // refers to a previous layer.
                    UpdateLayerData();
                    UpdateLayersCover();
                    RewriteScene();
                }
            }
        }

        private void TypeFirstBarEdgeDistCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox)
            {
                int selItem = (sender as DataModelComboBox).SelectedIndex;
                if (grid.CurrentCell.Item is TwoWaySlabLayerCreator)
                {
                    TwoWaySlabLayerCreator curValue = grid.CurrentCell.Item as TwoWaySlabLayerCreator;
                    TypeFirstBarEdgeDist oldType = curValue.TypeFirstBarEdgeDist;

                    // Selection indexes 0, 1 and 2 map to the three edge-distance kinds; any other
                    // index leaves the current kind unchanged.
                    if (selItem == 0)
                    {
                        curValue.TypeFirstBarEdgeDist = TypeFirstBarEdgeDist.FirstBarFromCutSection;
                    }
                    else if (selItem == 1)
                    {
                        curValue.TypeFirstBarEdgeDist = TypeFirstBarEdgeDist.ParallelsWithAxis;
                    }
                    else if (selItem == 2)
                    {
                        curValue.TypeFirstBarEdgeDist = TypeFirstBarEdgeDist.SpecifiedValue;
                    }

                    // The scene is redrawn only when the kind actually changed.
                    if (oldType != curValue.TypeFirstBarEdgeDist)
                    {
                        RewriteScene();
                    }
                }
            }
        }

        private void UpdateLayersCover()
        {
            // Only layers whose cover index is 2 or higher can depend on a previous layer;
            // SetCoverFromPreviousLayer further limits this to indexes 2 and 3.
            foreach (TwoWaySlabLayerCreator actLayer in (this.DataContext as TwoWaySlabLayerCreatorCollection).Layers.Where(l => l.TypeLayerCoverInx >= 2))
            {
                SetCoverFromPreviousLayer(actLayer);
            }
        }

        /// <summary>
        /// Sets cover from previous layer
        /// </summary>
        private void SetCoverFromPreviousLayer(TwoWaySlabLayerCreator actLayer)
        {
            if (actLayer.TypeLayerCoverInx == 2 || actLayer.TypeLayerCoverInx == 3)
            {
                TwoWaySlabLayerCreatorCollection creatorCollection = this.DataContext as TwoWaySlabLayerCreatorCollection;
                TwoWaySlabLayerCreator prevLayer = null;

                // Walks the layers of the same type in grid order, keeping the last one seen
                // before reaching actLayer; if actLayer is the first of its type, prevLayer stays
                // null and its previous-layer values are left as they were.
                foreach(TwoWaySlabLayerCreator layer in creatorCollection.Layers.Where(l => l.TypeLayer == actLayer.TypeLayer))
                {
                    if (!layer.Equals(actLayer))
                    {
                        prevLayer = layer;
                    }
                    else
                    {
                        if (prevLayer != null)
                        {
                            actLayer.PreviousLayerCover = prevLayer.CalcEdgeCover();
                            actLayer.PreviousLayerDiameter = prevLayer.MainReinfDiameter;
                        }
                        break;
                    }
                }
            }
        }

        private void Grid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Row.Item is TwoWaySlabLayerCreator layerCreator)
            {
                // The first-bar edge distance cell can be edited only when the kind is
                // SpecifiedValue; for the other kinds the value comes from the chosen rule.
                if (e.Column.SortMemberPath == nameof(TwoWaySlabLayerCreator.FirstBarEdgeDist) 
                    && layerCreator.TypeFirstBarEdgeDist != TypeFirstBarEdgeDist.SpecifiedValue)
                {
                    e.Cancel = true;
                }
                // The input event that started the edit is marked handled for every column of a
                // layer row, whether or not the edit was cancelled.
                e.EditingEventArgs.Handled = true;
            }
        }

        private void ImportClick(object sender, RoutedEventArgs e)
        {
            string filePath = OpenFile(Resources.ReadLongReinfFromFileFilter, Resources.ReadLongReinfFromFileTitle);
            if (filePath != null)
            {
                ReadFile(filePath);
            }
        }

        /// <summary>
        /// Reads file into data grid. Accepts both plain text and XML bar format.
        /// </summary>
        /// <param name="filePath">Path to file</param>
        private void ReadFile(string filePath)
        {
            string readText = null;

            using (StreamReader fileReader = new StreamReader(filePath))
            {
                // look for beginning of file
                while(fileReader.Peek() > -1)
                {
                    int c = fileReader.Peek();
                    if (c > 32)
                    {
                        if (c == 60)
                        {
                            // XML predefined bar file
                            try
                            {
                                XElement root = XElement.Load(filePath);
                                // Only the BarsInSlab child of the root is used; without it
                                // readText stays null and the import does nothing.
                                root = root.Element("BarsInSlab");
                                if (root != null)
                                {
                                    readText = root.ToString();
                                    // Removing the wrapper tags leaves only the element's inner
                                    // content as the text to split into bar lines.
                                    readText = readText.Replace("<BarsInSlab>", string.Empty);
                                    readText = readText.Replace("</BarsInSlab>", string.Empty);
                                }
                            }
                            catch (Exception e1)
                            {
                                readText = Resources.ReadLongReinfFromFileError + $"\n{e1.Message}";
                                // Long error texts are cut to 512 characters plus "..." so the
                                // message box stays readable.
                                if (readText.Length > 512)
                                {
                                    readText = readText.Substring(0, 512) + "...";
                                }
                                MessageBox.Show(readText);
                                readText = null;
                            }
                        }
                        else
                        {
                            // plain text bar file
                            readText = File.ReadAllText(filePath);
                        }
                        break;

                    }
                    fileReader.Read();                    
                }
            }

            if (readText != null)
            {
                List<TwoWaySlabLayerCreator> oldLayers = null;
                try
                {
                    // separate lines
                    string[] lines = StringHelper.ParseLine(readText);
                    // don't perform any operations on data grid if there are no line to parse (parse impossible)
                    if (lines != null)
                    {
                        // The current layers are copied before the grid is cleared so they can be
                        // put back if any line fails to parse.
                        oldLayers = (this.DataContext as TwoWaySlabLayerCreatorCollection).Layers.ToList();
                        // clear old grid
                        (this.DataContext as TwoWaySlabLayerCreatorCollection).Layers.Clear();
                        // for each line create new layer
                        IValueConverter unitConverter = new CI.Common.UnitConverters.PLConverter();
                        IValueConverter angleConverter = new CI.Common.UnitConverters.AngleConverter();

                        foreach (string line in lines)
                        {
                            ParseBarLine(line, unitConverter, angleConverter);
                        }
                        RewriteScene();
                        // Clearing the snapshot marks the import as fully successful; any
                        // exception skips this line, so the restore block below puts the old
                        // layers back.
                        oldLayers = null;
                    }
                }
                catch (IOException e)
                {
                    // The IOException message is the line that failed to parse, as thrown by
                    // ParseBarLine, so the user sees which line was rejected.
                    readText = Resources.ReadLongReinfFromFileError + $"\n{e.Message}";
                    if (readText.Length > 512)
                    {
                        readText = readText.Substring(0, 512) + "...";
                    }
                    MessageBox.Show(readText);
                }
                catch 
                {
                    MessageBox.Show(Resources.ReadLongReinfFromFileError);                    
                }
                // Also reached when ParseLine returned null, but then oldLayers was never set and
                // the grid was never cleared.
                if (oldLayers != null)
                {
                    // restore the layers that were in the grid before the import
                    TwoWaySlabLayerCreatorCollection layerCreator = this.DataContext as TwoWaySlabLayerCreatorCollection;
                    layerCreator.Layers.Clear();
                    foreach (TwoWaySlabLayerCreator layer in oldLayers)
                    {
                        layerCreator.Layers.Add(layer);
                    }
                    RewriteScene();
                }
            }
        }

        /// <summary>
        /// creates new layer from one line
        /// </summary>
        /// <param name="line"></param>
        /// <exception cref="IOException">Throws whenever something isn't working</exception>
        private void ParseBarLine(string line, IValueConverter unit, IValueConverter unitAngle)
        {
            // convert string into layer
            if (!(this.DataContext as TwoWaySlabLayerCreatorCollection).CreateLayerFromImportLine(line, unit, unitAngle))
            {
                throw new IOException(line);
            }
        }

        private void NewRow(object sender, RoutedEventArgs e)
        {
            TwoWaySlabLayerCreatorCollection layerCreator = this.DataContext as TwoWaySlabLayerCreatorCollection;
            // The new layer is created next to the selected row and becomes both selected and
            // current; this handler does not redraw the scene itself.
            this.grid.SelectedItem = layerCreator.AddNewLayer(this.grid.SelectedIndex);
            this.grid.CurrentItem = this.grid.SelectedItem;
        }

        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            TwoWaySlabLayerCreatorCollection layerCreator = this.DataContext as TwoWaySlabLayerCreatorCollection;
            // Removes the selected layer and redraws so the preview no longer shows its bars.
            layerCreator.DeleteLayer(this.grid.SelectedItem as TwoWaySlabLayerCreator);
            RewriteScene();
        }

        private void EditableTextBlockControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // Redraws after an inline text edit loses focus, which also covers values that do not
            // end a grid cell or row edit.
            RewriteScene();
        }
    }   //class
}   //namespace
