/*
 * Edits a list of tendon duct layers for a reinforced concrete cross-section in a data grid and
 * redraws a 2D preview after each change. The DataContext is expected to be a
 * TendonDuctCreatorInLayerCollection, which every handler reads. RewriteScene rebuilds the drawing
 * from the layers: each row is turned into a temporary duct group by CreateNewTendonDuctLayer,
 * positioned against the section, drawn and checked for non-conformities. Start and end points may
 * be absolute or offset from a section vertex chosen in a combo box, which TransformPoint
 * resolves. ImportClick replaces all layers with lines parsed from a text or XML file and puts the
 * old layers back on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.IO;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete;
using GALVENO.Services.NonConformity;
using System.Windows.Media;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Services.CrossSection;
using GALVENO.UI.Services.CrossSections;
using GALVENO.UI.Presentation2D;
using CI.SceneDrw2D;
using CI.ControlLibraryWpf;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for TendonDuctInLinePresenter.xaml
    /// </summary>
    public partial class TendonDuctInLinePresenter : GALVENO.UI.Common.ObjectPresentationControl
    {
        /// <summary>
        /// Drawing settings shared by every redraw; RewriteScene copies the collection's LCS
        /// rotation into them before each use.
        /// </summary>
        private SetupPresenter setupPresent;
        private ReinfSectDrawingSetup drawingSetup;
        private IDimLinesSetting barDimLineSetting;

        /// <summary>
        /// Outer composite scene handed to the scene control; RewriteScene clears it and refills it
        /// with a 3x3 block grid each time.
        /// </summary>
        private Scene2D scene = new Scene2D();
        /// <summary>
        /// Last index chosen in the begin and end input-type combo boxes; they are written by the
        /// selection handlers and not read elsewhere in this class.
        /// </summary>
        private int actTypeBegin;
        private int actTypeEnd;

        /// <summary>
        /// Hides the coordinate shape, enables labels of concrete points, and uses standard
        /// dimension lines for the selected layer.
        /// </summary>
        public TendonDuctInLinePresenter()
        {
            InitializeComponent();
            this.sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.Hide;

            this.setupPresent = new SetupPresenter();
            this.setupPresent.LableConcretePointsInReinfSection = DepictConcretePoint.HandlePointsLabelsShapesAxes;
            this.drawingSetup = new ReinfSectDrawingSetup();
            this.barDimLineSetting = new DimLinesSetting(){ Standard = true };
        }

        /// <summary>
        /// Runs once the DataContext is available and prepares the rows before the first drawing; a
        /// DataContext of another type makes the cast yield null and the loop throw.
        /// </summary>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            TendonDuctCreatorInLayerCollection collection = this.DataContext as TendonDuctCreatorInLayerCollection;

            IList<string> comboItems = this.GetComboItems();

            foreach (TendonDuctCreatorInLayer layer in collection.Layers)
            {
                // Layers without their own tendon material inherit the collection's material.
                if (layer.TendonMaterial == null)
                {
                    layer.TendonMaterial = collection.TendonMaterial;
                }
                // Lists are filled only when both are empty, so items are not added twice; index 0
                // selects the absolute "begin point" entry.
                if (layer.TypeInputBegin.Count < 1 && layer.TypeInputEnd.Count < 1)
                {
                    foreach (string s in comboItems)
                    {
                        layer.TypeInputBegin.Add(s);
                        layer.TypeInputEnd.Add(s);
                    }
                    layer.TypeInputBeginInx = 0;
                    layer.TypeInputEndInx = 0;
                }
            }

            // Selects the first layer when nothing is selected so that one layer is highlighted on
            // first display; FirstOrDefault gives null for an empty list.
            if (this.grid.SelectedIndex < 0 || (this.grid.SelectedItem == null && collection.Layers != null && collection.Layers.Count > 0))
            {
                this.grid.SelectedItem = collection.Layers.FirstOrDefault();
            }

            this.RewriteScene();
        }

        /// <summary>
        /// Rebuilds the whole preview: section outline, every layer drawn with the selected one in
        /// red, optional dimension lines for that layer, and a status text listing non-conformities
        /// of all layers.
        /// </summary>
        private void RewriteScene()
        {
            // The field scene is cleared here, while the local scene declared below holds the
            // cross-section and bars and becomes the centre cell of the grid.
            scene.ClearItems();
            // Grid cells [0,1], [1,0], [1,2] and [2,1] hold the top, left, right and bottom
            // dimension scenes; they stay null unless the selected layer gets dimension lines.
            Scene2D[,] crossSectionGrid = new Scene2D[3, 3];

            Scene2D sceneActiveLineHoriz = null;
            Scene2D sceneActiveLineVert = null;
            Scene2D sceneActiveLineLeft = null;
            Scene2D sceneActiveLineRight = null;

            TendonDuctCreatorInLayerCollection data = this.DataContext as TendonDuctCreatorInLayerCollection;

            setupPresent.CssPresenterSetup.LcsRotation = data.LcsRotation;
            drawingSetup.LcsRotation = data.LcsRotation;

            // Shadows the field of the same name inside this method.
            Scene2D scene = new Scene2D();

            if (data.ReinfSection != null)
            {
                CrossSectionPresenter.PresentCrossSectionInDlg(data.ReinfSection.CrossSection, scene, setupPresent.CssPresenterSetup, -1, true);
                if (data.DrawComponentEdgeNumbers)
                    ReinfSectionBaseObjectPresenter.LabelCssVertexes(data.ReinfSection.CrossSection, scene, -0.004, data.LcsRotation, this.setupPresent);

            }

            // Status collects messages of all layers, separated by newlines.
            string status = string.Empty;
            int actRowIdx = this.grid.SelectedIndex;
            object actRow = this.grid.SelectedItem;

            foreach (TendonDuctCreatorInLayer bs in data.Layers)
            {
                ReinfBarsGroupBase layerBarsGroup = CreateNewTendonDuctLayer(bs);
                // Non-conformities are collected only when a concrete setup exists, since issue
                // descriptions are looked up through it below.
                INonConformityInSection nonConformity = (data.ConcSetup != null) ? new NonConformityInSection() : null;

                if (layerBarsGroup != null)
                {
                    // A layer is drawn only if its bars could be positioned in the section; its
                    // non-conformities are still reported when positioning fails.
                    if (layerBarsGroup.UpdateBarsPositions(data.ReinfSection, false, data.ConcSetup, nonConformity))
                    {
                        System.Windows.Media.Color highlightedColor = Colors.WhiteSmoke;
                        // The layer matching the grid's selected item is drawn in red, all others
                        // in WhiteSmoke; the index check rejects a selection left over from a
                        // shorter list.
                        if (actRowIdx >= 0 && actRowIdx < data.Layers.Count && actRow != null && bs.Equals(actRow))
                        {
                            highlightedColor = Colors.Red;
                            if (data.DrawActLayerDimLines)
                            {
                                ReinfSectionPresenter.DrawBarsLayerDimensionLines(data.ReinfSection, layerBarsGroup, scene,
                                                                                  setupPresent.CssPresenterSetup.DimensionSetup, this.barDimLineSetting, data.LcsRotation,
                                                                                  ref sceneActiveLineHoriz, ref sceneActiveLineVert, ref sceneActiveLineLeft, ref sceneActiveLineRight);
                            }
                        }

                        string legend = string.Empty;
                        // Adds the layer's drawing as a block into the local scene; the legend
                        // text is returned by reference but not used here.
                        scene.AddBlockInsert(ReinfSectionPresenter.PresentLongReinfLayer(data.ReinfSection, layerBarsGroup, drawingSetup, Colors.Black, highlightedColor, false, ref legend, false), 1, 0);
                    }
                    if (nonConformity != null && nonConformity.Items.Count > 0)
                    {
                        foreach (INonConformity item in nonConformity.Items)
                        {
                            if (item != null)
                            {
                                INonConformityIssue issue = data.ConcSetup.NonConformity.GetNonConformityIssue(item.Purpose);
                                string layerName = (data.Layers.Count > 1) ? Properties.Resources.Line + " " + (data.Layers.IndexOf(bs) + 1) + " : " : string.Empty;
                                status = status.Length == 0 ? layerName + issue.Description : status + "\n" + layerName + issue.Description;
                            }
                        }
                    }
                }
            }

            // Places the dimension scenes around the central section scene; null cells are passed
            // as they are.
            crossSectionGrid[0, 1] = sceneActiveLineHoriz;
            crossSectionGrid[1, 0] = sceneActiveLineLeft;
            crossSectionGrid[1, 1] = scene;
            crossSectionGrid[1, 2] = sceneActiveLineRight;
            crossSectionGrid[2, 1] = sceneActiveLineVert;

            double distance = ReinfSectionPresenter.GetScenesDistance();

            // Inserts the grid into the field scene with the spacing given by GetScenesDistance,
            // then shows it and zooms to fit.
            this.scene.AddBlockInsertGrid(crossSectionGrid, 0, new System.Windows.Point(0, 0), distance, Scene2D.BlockInsertStack.Orientation.Vertical);
            this.statusText.Text = status;
            this.statusText.Visibility = (status.Length == 0) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            this.statusTextBorder.Visibility = (status.Length == 0) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            // Keeps the status text 10 units narrower than the grid so it fits inside its border;
            // while the grid is 10 or narrower the previous width is kept.
            this.statusText.Width = ((this.grid.ActualWidth > 10) ? this.grid.ActualWidth - 10 : this.statusText.Width);
            this.statusTextBorder.Width = this.grid.ActualWidth;
            this.sceneControl2D.PresenterScene.RewriteScene(this.scene, true);
            this.sceneControl2D.PresenterScene.ZoomAll();
        }

        /// <summary>
        /// Builds a temporary duct group for one row, or returns null when NumberInLayer is zero or
        /// negative, in which case RewriteScene skips the row.
        /// </summary>
        private ReinfBarsGroupBase CreateNewTendonDuctLayer(TendonDuctCreatorInLayer layer)
        {
            ReinfBarsGroupBase layerBarsGroup = null;
            // The section is passed as observer only if it implements the observer interface;
            // otherwise the as-cast yields null.
            IReinforcedSectionObserver observer = ((this.DataContext as TendonDuctCreatorInLayerCollection).ReinfSection as GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSectionObserver);
            
            System.Windows.Point startPoint = TransformPoint(layer.BeginPointX, layer.BeginPointY, layer.TypeInputBeginInx);

            // One duct is placed at the resolved start point; the end point is not used.
            if (layer.NumberInLayer == 1)
            {
                layerBarsGroup = new TendonDuctLayerSingle(layer.MaterialDuct, new BarTypePosSingleYZ(startPoint.X, startPoint.Y), false, observer);
                TendonDuctBar bar = new TendonDuctBar(layer.TendonDuctDiameter, layer.MaterialDuct, layer.IsDebondingTube, observer);

                layerBarsGroup.Bars.Add(bar);
            }
            else if (layer.NumberInLayer > 1)
            {
                System.Windows.Point endPoint = TransformPoint(layer.EndPointX, layer.EndPointY, layer.TypeInputEndInx);
                // Several ducts are spread evenly between start and end, with a minimum spacing of
                // one diameter and of 0.01; the loop below adds NumberInLayer identical ducts.
                BarTypePosLayerBetween2Points pos = new BarTypePosLayerBetween2Points(new System.Windows.Point(startPoint.X, startPoint.Y), new System.Windows.Point(endPoint.X, endPoint.Y));
                pos.MinBarDistDiam = 1;
                pos.MinBarDist = 0.01;
                layerBarsGroup = new TendonDuctLayerUniform(pos, layer.TendonDuctDiameter, layer.MaterialDuct, observer);
                for (int i = 0; i < layer.NumberInLayer; i++)
                {
                    TendonDuctBar bar = new TendonDuctBar(layer.TendonDuctDiameter, layer.MaterialDuct, layer.IsDebondingTube, observer);
                    layerBarsGroup.Bars.Add(bar);
                }
            }

            return layerBarsGroup;
        }

        /// <summary>
        /// Editing a row or a cell redraws the preview at once.
        /// </summary>
        private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            this.RewriteScene();
        }

        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            this.RewriteScene();
        }

        /// <summary>
        /// Prepares each row as the grid creates it: fills empty begin and end combo lists and, for
        /// a newly added row, copies data from another layer.
        /// </summary>
        private void Grid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            TendonDuctCreatorInLayerCollection collection = this.DataContext as TendonDuctCreatorInLayerCollection;

            // Combo lists are built from the current section, so they hold "begin point" followed
            // by one entry per vertex.
            IList<string> comboItems = this.GetComboItems();

            object item = e.Row.Item;
            if (item != null && item is TendonDuctCreatorInLayer)
            {
                TendonDuctCreatorInLayer layer = item as TendonDuctCreatorInLayer;
                if (layer.TypeInputBegin == null || layer.TypeInputBegin.Count < 1)
                {
                    foreach (string s in comboItems)
                    {
                        layer.TypeInputBegin.Add(s);
                    }
                    layer.TypeInputBeginInx = 0;
                }
                if (layer.TypeInputEnd == null || layer.TypeInputEnd.Count < 1)
                {
                    foreach (string s in comboItems)
                    {
                        layer.TypeInputEnd.Add(s);
                    }
                    layer.TypeInputEndInx = 0;
                }
                // DefaultDuctData marks a row whose values should be copied; it is cleared after
                // copying so the copy happens only once.
                if (layer.DefaultDuctData)
                {
                    // IndexLayerToCopy is used when it is within range, otherwise the previous
                    // layer; for the first row this gives -1 and nothing is copied.
                    int copyLayerInx = (layer.IndexLayerToCopy >= 0 && layer.IndexLayerToCopy < collection.Layers.Count -1)
                                    ? layer.IndexLayerToCopy
                                    : (collection.Layers.IndexOf(layer) - 1);
                    if (copyLayerInx >= 0)
                    {
                        TendonDuctCreatorInLayer copyLayer = collection.Layers[copyLayerInx];
                        layer.TendonMaterial = copyLayer.TendonMaterial;
                        layer.NumberInLayer = copyLayer.NumberInLayer;
                        layer.BeginPointX = copyLayer.BeginPointX;
                        // The copied layer is shifted 0.100 upward in Y at both ends so it does
                        // not lie on top of its source.
                        layer.BeginPointY = copyLayer.BeginPointY + 0.100;
                        layer.EndPointX = copyLayer.EndPointX;
                        layer.EndPointY = copyLayer.EndPointY + 0.100;
                        layer.BeginPointIndex = copyLayer.BeginPointIndex;
                        layer.EndPointIndex = copyLayer.EndPointIndex;
                        layer.TypeInputBeginInx = copyLayer.TypeInputBeginInx;
                        layer.TypeInputEndInx = copyLayer.TypeInputEndInx;
                        layer.AddDuct = true;
                        layer.TendonDuctDiameter = copyLayer.TendonDuctDiameter;
                        layer.MaterialDuct = copyLayer.MaterialDuct;
                        layer.DefaultDuctData = false;
                        this.RewriteScene();
                    }
                }
            }
        }
        /// <summary>
        /// Removing rows, for example after a delete, also triggers a redraw.
        /// </summary>
        private void grid_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            this.RewriteScene();
        }

        /// <summary>
        /// Applies the begin input type chosen in the combo to the layer in the grid's current
        /// cell; redraws only when the index really changed.
        /// </summary>
        private void InputBegCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is GALVENO.UI.Common.DataModelComboBox)
            {
                actTypeBegin = (sender as GALVENO.UI.Common.DataModelComboBox).SelectedIndex;
                if (this.grid.CurrentCell.Item is TendonDuctCreatorInLayer)
                {
                    TendonDuctCreatorInLayer layer = (this.grid.CurrentCell.Item) as TendonDuctCreatorInLayer;
                    if (layer.TypeInputBeginInx != actTypeBegin)
                    {
                        layer.TypeInputBeginInx = actTypeBegin;
                        this.RewriteScene();
                    }
                }
            }
        }

        /// <summary>
        /// Same as the begin handler, for the end input type.
        /// </summary>
        private void InputEndCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is GALVENO.UI.Common.DataModelComboBox)
            {
                actTypeEnd = (sender as GALVENO.UI.Common.DataModelComboBox).SelectedIndex;
                if (this.grid.CurrentCell.Item is TendonDuctCreatorInLayer)
                {
                    TendonDuctCreatorInLayer layer = (this.grid.CurrentCell.Item) as TendonDuctCreatorInLayer;
                    if (layer.TypeInputEndInx != actTypeEnd)
                    {
                        layer.TypeInputEndInx = actTypeEnd;
                        this.RewriteScene();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the input-type choices: index 0 is the absolute begin point, then one entry per
        /// outline segment of each component, numbered from 1 and prefixed by the component number
        /// when the section has several components.
        /// </summary>
        private IList<string> GetComboItems()
        {
            IList<string> comboItems = new List<string>();
            comboItems.Add(Properties.Resources.BeginPoint);
            TendonDuctCreatorInLayerCollection collection = this.DataContext as TendonDuctCreatorInLayerCollection;

            if (collection.ReinfSection != null && collection.ReinfSection.CrossSection != null)
            {
                foreach (ICssComponent comp in collection.ReinfSection.CrossSection.Components.Items)
                {
                    // A closed outline has as many vertices as segments, so vertex i of a
                    // component matches the numbering used by TransformPoint.
                    for (int i = 1; i <= comp.Geometry.Outline.Segments.Count; i++)
                    {
                        // For example, with two components having 4 and 3 segments the list is
                        // begin point, 1/1 to 1/4, then 2/1 to 2/3, eight entries in total.
                        string s = (collection.MoreComponentCss) ? Properties.Resources.Component + " " + (collection.ReinfSection.CrossSection.Components.Items.IndexOf(comp) + 1) + "/" : string.Empty;
                        s = s + Properties.Resources.Vertex + " " + i;
                        comboItems.Add(s);
                    }
                }
            }
            return comboItems;

        }

        /// <summary>
        /// Converts an input x, y into section coordinates: index 0 keeps them absolute, a larger
        /// index adds them as an offset to the chosen vertex, counted through all components in
        /// order.
        /// </summary>
        private System.Windows.Point TransformPoint(double x, double y, int index)
        {
            if (index > 0)
            {
                TendonDuctCreatorInLayerCollection collection = this.DataContext as TendonDuctCreatorInLayerCollection;
                if (collection.ReinfSection != null && collection.ReinfSection.CrossSection != null)
                {
                    foreach (ICssComponent comp in collection.ReinfSection.CrossSection.Components.Items)
                    {
                        // The index is local to the current component when it does not exceed that
                        // component's segment count; otherwise that count is subtracted and the
                        // next component is tried.
                        if (index <= comp.Geometry.Outline.Segments.Count)
                        {
                            // Vertex 1 is the outline's start point and vertex k (k > 1) is the
                            // end point of segment k-2; the offset is added to it, so x = 0.05
                            // with a start X of 1.0 gives 1.05.
                            x += (index == 1) ? x = (double)comp.Geometry.Outline.StartPoint.X : (double)comp.Geometry.Outline.Segments[index - 2].EndPoint.X;
                            y += (index == 1) ? y = (double)comp.Geometry.Outline.StartPoint.Y : (double)comp.Geometry.Outline.Segments[index - 2].EndPoint.Y;
                            return new System.Windows.Point(x, y);
                        }
                        else
                        {
                            // For example, index 6 with components of 4 and 3 segments becomes 2
                            // in the second component, that is the end point of its first segment.
                            index = (int)(index - comp.Geometry.Outline.Segments.Count);
                        }
                    }
                }
            }
            // Reached for index 0, a missing section, or an index beyond all vertices; the
            // coordinates are then returned unchanged.
            return new System.Windows.Point(x, y);
        }

        /// <summary>
        /// A deselection (index -1) does not trigger a redraw.
        /// </summary>
        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.grid.SelectedIndex >= 0)
            {
                this.RewriteScene();
            }
        }

        private void ImportClick(object sender, RoutedEventArgs e)
        {
            string strFileName = OpenFile(Properties.Resources.ReadTendonDuctFromFileFilter, Properties.Resources.ReadTendonDuctFromFileTitle);
            if (strFileName != null)
            {
                ReadFile(strFileName);
            }
        }

        /// <summary>
        /// Shows a single-file open dialog and returns the chosen path, or null when the dialog is
        /// cancelled or the file does not exist.
        /// </summary>
        static string OpenFile(string filter, string title)
        {
            Microsoft.Win32.OpenFileDialog dlgOpen = new Microsoft.Win32.OpenFileDialog();

            dlgOpen.Filter = filter;
            dlgOpen.Title = title;
            dlgOpen.Multiselect = false;

            if (dlgOpen.ShowDialog() != true || !System.IO.File.Exists(dlgOpen.FileName))
            {

                return null;
            }
            return dlgOpen.FileName;
        }

        /// <summary>
        /// Reads the import file into one string of layer lines, then replaces the collection's
        /// layers with layers parsed from it.
        /// </summary>
        private void ReadFile(string filePath)
        {
            string strFile = null;
            try
            {
            using (System.IO.StreamReader reader = new StreamReader(filePath))
            {
                // Skips leading whitespace and control characters one at a time; the first visible
                // character decides the format and the loop is then left by break.
                while (reader.Peek() > -1)
                {
                    int c = reader.Peek();
                    if (c > 0x20)
                    {
                        // A leading '<' is taken as XML; any other visible character as plain
                        // text.
                        if (c == '<')
                        {//xml file
                            try
                            {
                                System.Xml.Linq.XElement xrod;
                                // DTD processing is prohibited and no resolver is set, so the XML
                                // reader does not fetch external entities.
                                System.Xml.XmlReaderSettings xmlSettings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };
                                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(filePath, xmlSettings))
                                {
                                    xrod = System.Xml.Linq.XElement.Load(xmlReader);
                                }
                                // The text of TendonDucts/TendonDuctsInLine is used with its own
                                // wrapper tags removed; if either element is missing, strFile
                                // stays null and nothing is imported.
                                xrod = xrod.Element("TendonDucts");
                                if (xrod != null)
                                {
                                    xrod = xrod.Element("TendonDuctsInLine");
                                    if (xrod != null)
                                    {
                                        strFile = xrod.ToString();
                                        strFile = strFile.Replace("<TendonDuctsInLine>", string.Empty);
                                        strFile = strFile.Replace("</TendonDuctsInLine>", string.Empty);
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                strFile = Properties.Resources.ReadLongReinfFromFileError + "\n" + exception.Message;
                                // Error messages are cut to 512 characters plus "..." before being
                                // shown.
                                if (strFile.Length > 512)
                                {
                                    strFile = strFile.Substring(0, 512) + "...";
                                }
                                MessageBox.Show(strFile);
                                strFile = null;
                            }
                            break;
                        }
                        else
                        {//text file
                            // The file is read again as a whole, independent of the characters
                            // already peeked.
                            strFile = System.IO.File.ReadAllText(filePath);
                            break;
                        }
                    }
                    else
                        reader.Read();
                }
            }
            }
            catch (System.IO.IOException exception)
            {
                MessageBox.Show(Properties.Resources.ReadLongReinfFromFileError + "\n" + exception.Message);
                strFile = null;
            }
            // Stays null until the old layers are copied, so RestoreLayers does nothing if parsing
            // fails before that point.
            List<TendonDuctCreatorInLayer> previousLayers = null;
            if (strFile != null)
            {
                try
                {
                    // If ParseLine returns null, the existing layers are left untouched.
                    string[] lines = GALVENO.UI.Common.StringHelper.ParseLine(strFile);
                    if (lines != null)
                    {

                        // ToList copies the layer references into a new list, so they survive the
                        // Clear below.
                        previousLayers = (this.DataContext as TendonDuctCreatorInLayerCollection).Layers.ToList();
                        (this.DataContext as TendonDuctCreatorInLayerCollection).Layers.Clear();
                        // Existing layers are removed before parsing. If a line fails,
                        // ParseBarLine throws, and the previous layers are put back.
                        this.grid.SelectedIndex = -1;

                        // Each line becomes one layer; the first line that cannot be parsed throws
                        // and ends the import.
                        foreach (string line in lines)
                        {
                            this.ParseBarLine(line, new CI.Common.UnitConverters.PLConverter());
                        }


                        // Redraws only after all lines parsed successfully.
                        RewriteScene();
                    }
                }
                catch (System.IO.IOException exception)
                {
                    strFile = Properties.Resources.ReadLongReinfFromFileError + "\n" + exception.Message;
                    if (strFile.Length > 512)
                    {
                        strFile = strFile.Substring(0, 512) + "...";
                    }
                    RestoreLayers(previousLayers);
                    MessageBox.Show(strFile);
                }
                catch
                {
                    // Any other exception also restores the previous layers, with a general error
                    // message.
                    RestoreLayers(previousLayers);
                    MessageBox.Show(Properties.Resources.ReadLongReinfFromFileError);
                }
            }
        }

        /// <summary>
        /// Puts back the layers saved before an import and redraws; null means nothing was replaced
        /// yet.
        /// </summary>
        private void RestoreLayers(List<TendonDuctCreatorInLayer> previousLayers)
        {
            if (previousLayers == null)
            {
                return;
            }
            TendonDuctCreatorInLayerCollection collection = this.DataContext as TendonDuctCreatorInLayerCollection;
            collection.Layers.Clear();
            foreach (TendonDuctCreatorInLayer layer in previousLayers)
            {
                collection.Layers.Add(layer);
            }
            RewriteScene();
        }

        /// <summary>
        /// Converts a failed parse into an IOException carrying the line text, which ReadFile
        /// catches to restore the old layers.
        /// </summary>
        private void ParseBarLine(string line, IValueConverter unitLen)
        {
            TendonDuctCreatorInLayerCollection collection = this.DataContext as TendonDuctCreatorInLayerCollection;

            if (!collection.CreateLayerFromImportLine(line, unitLen))
            {
                throw new System.IO.IOException(line);
            }


        }

        /// <summary>
        /// Sets the duct material of the current row from the combo: index 0 is corrugated and any
        /// other index is smooth; no redraw is done here.
        /// </summary>
        private void MaterialDuctCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is GALVENO.UI.Common.DataModelComboBox)
            {
                int act = (sender as GALVENO.UI.Common.DataModelComboBox).SelectedIndex;
                if (this.grid.CurrentCell.Item is TendonDuctCreatorInLayer)
                {
                    TendonDuctCreatorInLayer layer = (this.grid.CurrentCell.Item) as TendonDuctCreatorInLayer;
                    layer.MaterialDuct = act == 0 ? MaterialDuct.CORRUGATED : MaterialDuct.SMOOTH;
                }
            }
        }

        /// <summary>
        /// Adds a layer at the selected position through the collection and makes it both the
        /// selected and the current row.
        /// </summary>
        private void NewRow(object sender, RoutedEventArgs e)
        {
            TendonDuctCreatorInLayerCollection collection = (this.DataContext as TendonDuctCreatorInLayerCollection);
            this.grid.SelectedItem = collection.AddNewLayer(this.grid.SelectedIndex);
            this.grid.CurrentItem = this.grid.SelectedItem;
        }

        /// <summary>
        /// Redraws are not started here; the preview is updated by the grid's row events.
        /// </summary>
        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            (this.DataContext as TendonDuctCreatorInLayerCollection).DeleteLayer(this.grid.SelectedItem as TendonDuctCreatorInLayer);
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.RewriteScene();
        }

        /// <summary>
        /// The two handlers set the flag read by RewriteScene to label the section's vertices and
        /// then redraw.
        /// </summary>
        private void DrawComponentEdgeNumbers_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as TendonDuctCreatorInLayerCollection).DrawComponentEdgeNumbers = true;
            this.RewriteScene();
        }

        private void DrawComponentEdgeNumbers_Unchecked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as TendonDuctCreatorInLayerCollection).DrawComponentEdgeNumbers = false;
            this.RewriteScene();
        }
    }
}
