/*
 * Hosts a dialog control where the user defines a stirrup contour over a reinforced cross-section
 * and previews it in a 2D scene. Everything it reads and writes lives in a StirrupCreatorVMData
 * taken from DataContext, so the handlers assume DataContext already holds one when they fire.
 * Combo-box choices, vertex choice, grid edits and bound model changes all lead to RewriteScene,
 * which clears the shared scene and rebuilds it from the view-model. A stirrup can also be
 * imported from a file. ReadFile picks XML or plain text by the first visible character, extracts
 * a data string and a geometry string, and hands both to the view-model for parsing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using CI.Common.UnitConverters;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for StirrupCreatorPresenter.xaml
    /// </summary>
    public partial class StirrupCreatorPresenter : ObjectPresentationControl
    {
        /// <summary>
        /// Presenter settings used only when labelling cross-section vertexes in Vertex mode. The
        /// constructor switches off labels for the concrete outline points.
        /// </summary>
        private SetupPresenter setupPresent;

        /// <summary>
        /// Settings for drawing the cross-section. Its LcsRotation is copied from the view-model on
        /// load, so the section is drawn in the same rotation as the stirrup contour.
        /// </summary>
        private CrossSectionPresenterSetup cssPresenterSetup;

        /// <summary>
        /// Cleared while the grid is in a multi-edit, so single value changes do not each redraw
        /// the scene. It is set again when the multi-edit ends, followed by one redraw.
        /// </summary>
        private bool canRewriteScene;

        /// <summary>
        /// One scene reused for every redraw. RewriteScene clears its items rather than replacing
        /// the object.
        /// </summary>
        private Scene2D scene = new Scene2D();

        #region *** constructors

        /// <summary>
        /// Creates a new instance of the <see cref="StirrupCreatorPresenter"/> class.
        /// </summary>
        public StirrupCreatorPresenter()
        {
            InitializeComponent();
            sceneControl2D.PresenterScene.CoordShapeFlag = StatusCoordShape.Simple;
            // Both selection handlers write into the view-model, so they rely on DataContext being
            // a StirrupCreatorVMData whenever a selection changes.
            comboCoordType.SelectionChanged += this.ItemChange;
            this.listOfVertexes.SelectionChanged += this.VertexChange;
            this.setupPresent = new SetupPresenter(); //prvni vytvorime SetupPresenter => nastaveni SimpleRein (normalne nezobrazovat)
            this.setupPresent.LableConcretePointsInReinfSection = DepictConcretePoint.No; //zobrazeni titulku ohraniceni betonu
            this.cssPresenterSetup = new CrossSectionPresenterSetup();

            // Catches model-item change events that bubble up from bound child controls. Only
            // those whose binding source is the view-model trigger a redraw.
            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(this.OnModelItemChanged));

            // A grid value change redraws at once unless a multi-edit has begun. MultiEditing and
            // MultiEdited bracket batch edits so they produce a single redraw.
            this.grid.ValueChanged += this.GridEdit;
            this.grid.MultiEditing += this.GridBeginMultiEdit;
            this.grid.MultiEdited += this.GridEndMultiEdit;
            this.canRewriteScene = true;
        }

        #endregion *** constructors

        /// <summary>
        /// OnModelItemChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            if (e.BindingExpression.DataItem is StirrupCreatorVMData)
            {
                this.RewriteScene();
            }
        }

        /// <summary>
        /// Shows a single-file open dialog and returns the chosen path. It returns null when the
        /// user cancels or when the selected file does not exist.
        /// </summary>
        private static string OpenFile(string filter, string title)
        {
            var openFileDlg = new Microsoft.Win32.OpenFileDialog();

            openFileDlg.Filter = filter;
            openFileDlg.Title = title;
            openFileDlg.Multiselect = false;
            // ShowDialog returns a nullable bool, and GetValueOrDefault treats a null result the
            // same as a cancel.
            if ((!openFileDlg.ShowDialog().GetValueOrDefault()) || (!File.Exists(openFileDlg.FileName)))
            {
                return null;
            }

            return openFileDlg.FileName;
        }

        /// <summary>
        /// ItemChange
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">SelectionChangedEventArgs e</param>
        private void ItemChange(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                if (e.AddedItems.Count > 0)
                {
                    ValueDescriptionPair selectedItem = e.AddedItems[0] as ValueDescriptionPair;
                    if (selectedItem != null)
                    {
                        // CoordTypeCb is written before GetStartPoint because GetStartPoint reads
                        // it. In Point mode the start point comes back as (0,0), so the contour
                        // points are used unshifted. In Vertex mode the start point is the chosen
                        // section vertex, and the vertex list is enabled.
                        if (selectedItem.Key.Equals(GALVENO.Services.Concrete.ReinforcedSection.CoordType.Point))
                        {
                            (this.DataContext as StirrupCreatorVMData).CoordTypeCb = GALVENO.Services.Concrete.ReinforcedSection.CoordType.Point;
                            (this.DataContext as StirrupCreatorVMData).CoordStartPoint = this.GetStartPoint();
                            this.listOfVertexes.IsEnabled = false;
                        }
                        else
                        {
                            (this.DataContext as StirrupCreatorVMData).CoordTypeCb = GALVENO.Services.Concrete.ReinforcedSection.CoordType.Vertex;
                            (this.DataContext as StirrupCreatorVMData).CoordStartPoint = this.GetStartPoint();
                            this.listOfVertexes.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    // An empty AddedItems means the selection was cleared. The first entry is
                    // selected again so that some coordinate type is always chosen, which raises
                    // this handler once more.
                    if (this.comboCoordType.SelectedIndex < 0)
                    {
                        this.comboCoordType.SelectedIndex = 0;
                    }
                }
            }

            // Redraws on every call, including calls whose sender is not a ComboBox.
            this.RewriteScene();
        }

        /// <summary>
        /// VertexChange
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">SelectionChangedEventArgs e</param>
        private void VertexChange(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                if (e.AddedItems.Count > 0)
                {
                    (this.DataContext as StirrupCreatorVMData).CoordBegVertes = (sender as ComboBox).SelectedIndex;
                    (this.DataContext as StirrupCreatorVMData).CoordStartPoint = this.GetStartPoint();
                }
            }

            this.RewriteScene();
        }

        /// <summary>
        /// ObjectPresentationControl_Loaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            StirrupCreatorVMData vmd = (this.DataContext as StirrupCreatorVMData);
            // The rotation must reach the presenter setup before the first PresentCrossSection
            // call.
            this.cssPresenterSetup.LcsRotation = vmd.LcsRotation;

            // cross-section present
            if (vmd.ReinfSection != null)
            {
                // Draws the cross-section once on load. Later redraws use PresentCrossSectionInDlg
                // on a cleared scene instead.
                CrossSectionPresenter.PresentCrossSection(
                vmd.ReinfSection.CrossSection,
                this.scene,
                this.cssPresenterSetup,
                isForOutput: false);
            }

            // combobox
            this.comboCoordType.SelectedItem = GALVENO.Services.Concrete.ReinforcedSection.CoordType.Point;
            // Selecting index 0 raises ItemChange, which writes the chosen coordinate type into
            // the view-model and redraws.
            this.comboCoordType.SelectedIndex = 0;

            // present points
            if (vmd.ReinfSection != null && vmd.ReinfSection.CrossSection != null)
            {
                // Builds one label per outline segment of each component, numbering both component
                // and vertex from 1. For example, two components with 4 and 3 segments give seven
                // entries, and the fifth is "component 2, vertex 1". GetStartPoint relies on this
                // same flat order.
                IList<string> vertexesInComponent = new List<string>();
                foreach (ICssComponent component in vmd.ReinfSection.CrossSection.Components.Items)
                {
                    for (int segmentindex = 1; segmentindex <= component.Geometry.Outline.Segments.Count; segmentindex++)
                    {
                        string item = Properties.Resources.Component + " " + (vmd.ReinfSection.CrossSection.Components.Items.IndexOf(component) + 1) + ", " + Properties.Resources.Vertex + " " + segmentindex;
                        vertexesInComponent.Add(item);
                    }
                }

                if (vertexesInComponent.Count > 0)
                {
                    this.listOfVertexes.ItemsSource = vertexesInComponent; 
                    // Setting SelectedIndex raises VertexChange, which stores index 0 and redraws.
                    this.listOfVertexes.SelectedIndex = 0;
                }
            }

            // The vertex list starts disabled because the dialog opens in Point mode. The stored
            // vertex is reset to the first one to match the list selection.
            this.listOfVertexes.IsEditable = false;
            this.listOfVertexes.IsEnabled = false;
            vmd.CoordBegVertes = 0;

            // rewrite any
            this.sceneControl2D.PresenterScene.RewriteScene(this.scene, true);
            // Fits the whole scene into view after the first full draw.
            this.sceneControl2D.PresenterScene.ZoomAll(3);
        }

        /// <summary>
        /// Отрисовка геометрии поперечника.
        /// </summary>
        private void RewriteScene()
        {
            StirrupCreatorVMData vmd = this.DataContext as StirrupCreatorVMData;
            List<System.Windows.Point> listPoints = new List<Point>();
            foreach (var point in vmd.Points)
            {
                if (point != null)
                {
                    listPoints.Add((Point)point);
                }
            }

            // The scene is rebuilt from nothing on every call, so the cross-section, labels and
            // contour are all redrawn each time.
            scene.ClearItems();

            if (vmd.ReinfSection != null)
            {
                // Point mode passes -1 instead of a vertex index. Vertex mode passes the selected
                // flat vertex index.
                CrossSectionPresenter.PresentCrossSectionInDlg(
                vmd.ReinfSection.CrossSection,
                this.scene,
                this.cssPresenterSetup,
                vmd.CoordTypeCb == GALVENO.Services.Concrete.ReinforcedSection.CoordType.Point ? -1 : vmd.CoordBegVertes);

                if (vmd.CoordTypeCb == GALVENO.Services.Concrete.ReinforcedSection.CoordType.Vertex)
                {
                    // Vertex labels are drawn only in Vertex mode, where the user picks one of
                    // them as the contour start.
                    ReinfSectionBaseObjectPresenter.LabelCssVertexes(vmd.ReinfSection.CrossSection, this.scene, -0.004, vmd.LcsRotation, this.setupPresent);
                }
            }

            // The pen width equals the stirrup diameter, so the line thickness follows the bar
            // diameter.
            var contourPen = new Scene2D.Pen(System.Windows.Media.Colors.DimGray, vmd.StirrupDiameter);

            System.Windows.Media.Matrix contourMatrix = default(System.Windows.Media.Matrix);

            // LcsRotation is stored in radians, while Matrix.Rotate takes degrees. For example,
            // 0.5236 rad becomes about 30°. The contour is then rotated by this matrix to match
            // the orientation of the cross-section.
            contourMatrix.Rotate(vmd.LcsRotation * 180 / Math.PI);
            IPolyLine2D contour = PolyLine2DTransform.Transform(vmd.Geometry, ref contourMatrix);

            // Corners are rounded with the stirrup diameter times DiameterOfMandrel. With the
            // view-model defaults this is 0.010 × 1 = 0.010.
            this.scene.AddRegion(ConvertorGeometry2DToPath2D.ConvertAndRounded(contour, vmd.StirrupDiameter * vmd.DiameterOfMandrel), contourPen);

            this.sceneControl2D.PresenterScene.RewriteScene(this.scene, true);
        }

        /// <summary>
        /// ImportClick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ImportClick(object sender, RoutedEventArgs e)
        {
            string filePath = OpenFile(Properties.Resources.ReadStirrupFromFileFilter, Properties.Resources.ReadStirrupFromFileTitle);
            if (filePath != null)
            {
                this.ReadFile(filePath);
            }
        }

        /// <summary>
        /// Чтение из файла
        /// </summary>
        /// <param name="filePath">will be converted</param>
        private void ReadFile(string filePath)
        {
            // Both stay null unless a stirrup is found, and both must be set before
            // CreateStirrupData runs.
            string data = null;
            string geometryData = null;

            using (StreamReader sr = new StreamReader(filePath))
            {
                int charId;
                // Peeks one character at a time, and the Read at the end of the loop discards
                // whitespace and control characters (codes up to 32). The first visible character
                // decides the format. Every branch that handles a visible character breaks out, so
                // only leading blanks are ever consumed here.
                while ((charId = sr.Peek()) > -1)
                {
                    if (charId > 32)
                    {
                        if (charId == (int)'<')
                        {
                            try
                            {
                                // The whole file is loaded again from its path, independent of the
                                // reader position. Element looks for a Stirrups element directly
                                // under the root element.
                                XElement root = XElement.Load(filePath);
                                root = root.Element("Stirrups");

                                if (root != null)
                                {
                                    // Only the first Stirrup is read, and within it only the first
                                    // DataStirrup and the first GeometryStirrup. A missing child
                                    // leaves its string null, which skips the import.
                                    foreach (XElement stirrup in root.Elements("Stirrup"))
                                    {
                                        foreach (XElement stirrupDataNode in stirrup.Elements("DataStirrup"))
                                        {
                                            data = stirrupDataNode.Value;
                                            break;
                                        }

                                        foreach (XElement geometryStirrupDataNode in stirrup.Elements("GeometryStirrup"))
                                        {
                                            geometryData = geometryStirrupDataNode.Value;
                                            break;
                                        }

                                        break;
                                    }
                                }

                                break;
                            }
                            catch (Exception ex)
                            {
                                // The error text is capped at 512 characters plus an ellipsis, so
                                // a long exception message does not produce an oversized message
                                // box.
                                string message = Properties.Resources.ReadLongReinfFromFileError + "\n" + ex.Message;
                                if (message.Length > 512)
                                {
                                    message = message.Substring(0, 512) + "...";
                                }

                                MessageBox.Show(message);
                                break;
                            }
                        }
                        else
                        {
                            /*если первый символ что-то другое, пытаемся как текстовый файл загрузить*/
                            string str = File.ReadAllText(filePath);
                            if (str == null)
                            {
                                break;
                            }

                            try
                            {
                                // The first parsed entry becomes the stirrup data. Each following
                                // entry is appended with a trailing newline to build the geometry
                                // text. For example, the entries "0.012 0.2", "0 0", "0.3 0" give
                                // the geometry "0 0\n0.3 0\n". With one entry or none, nothing is
                                // set.
                                string[] resultString = CI.Common.StringHelper.ParseLine(str);

                                /*находим данные*/
                                if (resultString.Length > 1)
                                {
                                    data = resultString[0];
                                    for (int index = 1; index < resultString.Length; index++)
                                    {
                                        geometryData = geometryData + resultString[index] + "\n";
                                    }
                                }

                                break;
                            }
                            catch (IOException ioe)
                            {
                                MessageBox.Show(Properties.Resources.ReadLongReinfFromFileError + "\n" + ioe.Message);
                                break;
                            }
                            catch
                            {
                                MessageBox.Show(Properties.Resources.ReadLongReinfFromFileError);
                                break;
                            }
                        }
                    }

                    // Consumes the blank character that was just peeked.
                    sr.Read();
                }
            }

            // Parse failures from the view-model arrive as an IOException thrown by
            // CreateStirrupData. They are reported the same way as read errors, again capped at
            // 512 characters.
            if (data != null && geometryData != null)
            {
                try
                {
                    /*заполняем данные и геометрию*/
                    this.CreateStirrupData(data, geometryData);
                }
                catch (IOException strinIOExeption)
                {
                    string message = Properties.Resources.ReadLongReinfFromFileError + "\n" + strinIOExeption.Message;
                    if (message.Length > 512)
                    {
                        message = message.Substring(0, 512) + "...";
                    }

                    MessageBox.Show(message);
                }
                catch
                {
                    MessageBox.Show(Properties.Resources.ReadLongReinfFromFileError);
                }
            }
        }

        /// <summary>
        /// Создает данные для объемлющего хомута.
        /// </summary>
        /// <param name="data">Текст с данными для хомута.</param>
        /// <param name="geometry">Текст с геометрией.</param>
        private void CreateStirrupData(string data, string geometry)
        {
            // The view-model returns false for malformed data. Turning that into an IOException
            // that carries the data text lets ReadFile report it. The scene is redrawn only after
            // a successful import.
            if (!(this.DataContext as StirrupCreatorVMData).CreateStirrupData(data, geometry))
            {
                throw new IOException(data);
            }

            RewriteScene();
        }

        /// <summary>
        /// Получение начальной точки для построения хомута
        /// </summary>
        /// <returns>Point</returns>
        private System.Windows.Point GetStartPoint()
        {
            // Defaults to (0,0). That value is returned in Point mode, for a negative index, when
            // there is no cross-section, and when the index is past the last vertex.
            System.Windows.Point startPoint = default(Point);
            StirrupCreatorVMData vmd = (this.DataContext as StirrupCreatorVMData);

            // определяем координаты первой точки
            if ((vmd.CoordTypeCb == GALVENO.Services.Concrete.ReinforcedSection.CoordType.Vertex) && (vmd.CoordBegVertes >= 0) && (vmd.ReinfSection.CrossSection != null))
            {
                int vertexIndex = vmd.CoordBegVertes;
                // Walks the components, subtracting each segment count until the flat index falls
                // inside one. Vertex 0 of a component is the outline start point, and vertex k is
                // the end of segment k-1. For example, with components of 4 and 3 segments, index
                // 5 becomes 1 in the second component, which gives the end point of its first
                // segment.
                foreach (ICssComponent comp in vmd.ReinfSection.CrossSection.Components.Items)
                {
                    if (vertexIndex < comp.Geometry.Outline.Segments.Count)
                    {
                        startPoint = vertexIndex == 0 ?
                            new Point(comp.Geometry.Outline.StartPoint.X, comp.Geometry.Outline.StartPoint.Y) :
                            new Point(comp.Geometry.Outline.Segments[vertexIndex - 1].EndPoint.X, comp.Geometry.Outline.Segments[vertexIndex - 1].EndPoint.Y);
                        break;
                    }

                    vertexIndex -= comp.Geometry.Outline.Segments.Count;
                }
            }

            return startPoint;
        }

        /// <summary>
        /// GridEdit
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void GridEdit(object sender, EventArgs e)
        {
            if (this.canRewriteScene)
            {
                this.RewriteScene();
            }
        }

        /// <summary>
        /// GridBeginMultiEdit
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void GridBeginMultiEdit(object sender, EventArgs e)
        {
            this.canRewriteScene = false;
        }

        /// <summary>
        /// GridEndMultiEdit
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void GridEndMultiEdit(object sender, EventArgs e)
        {
            this.canRewriteScene = true;
            // One redraw covers all the values changed during the multi-edit.
            this.RewriteScene();
        }
    }
}
