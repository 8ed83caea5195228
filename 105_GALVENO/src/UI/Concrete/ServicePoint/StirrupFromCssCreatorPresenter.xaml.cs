/*
 * Lets the user define one stirrup on a reinforced cross-section, either by picking section
 * vertices and edge intersections (CssVertexSelectMode) or by picking points on offset polylines
 * (OffsetSelectMode). All editing state lives in the ReinfCreatorStirrupFromCss DataContext, which
 * every handler re-reads. The start/finish button toggles SelectVertexMode, and while it is on,
 * mouse hits on scene marks add points until the stirrup closes. After each change the handlers
 * call EnableDlgItems and RewriteScene, which rebuilds the drawing from scratch. selPointsList and
 * cssPresenterSetup's rotation are shared between the drawing and the hit handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
using CI.ControlLibraryWpf;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common;
using Point = System.Windows.Point;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class StirrupFromCssCreatorPresenter : ObjectPresentationControl
    {
        /// <summary>
        /// Reused for every redraw: cleared, refilled by RewriteScene and then handed to the
        /// presenter.
        /// </summary>
        private Scene2D scene = new Scene2D();
        /// <summary>
        /// Displayed (rotated) positions of vertex marks already picked in css-vertex mode, matched
        /// against marks with a 1e-09 tolerance to paint them red; it is created in the Loaded
        /// handler, which the Clear and Add calls elsewhere rely on.
        /// </summary>
        IList<System.Windows.Point> selPointsList;
        /// <summary>
        /// Cached from ActualWidth on the first call to SetNewBarButtonString and reused as the
        /// button width while selecting; outside that mode the width is fixed at 320.
        /// </summary>
        private double? buttonFinishWidth;
        /// <summary>
        /// Its LcsRotation is written in RewriteScene and read in OnHitMouseInScene to rotate
        /// clicked positions back, so hits use the rotation of the last redraw.
        /// </summary>
        CrossSectionPresenterSetup cssPresenterSetup;

        /// <summary>
        /// Hides the scene's coordinate shape, routes scene mouse hits to OnHitMouseInScene and
        /// listens for model item changes raised from bound children.
        /// </summary>
        public StirrupFromCssCreatorPresenter()
        {
            InitializeComponent();

            sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.hide;
            sceneControl2D.PresenterScene.OnHitMouse += OnHitMouseInScene;

            cssPresenterSetup = new CrossSectionPresenterSetup();

            AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnModelItemChanged));
        }

        /// <summary>
        /// Only edits of the creator object itself rebuild its stirrup point list and redraw;
        /// changes to other bound items are ignored here.
        /// </summary>
        void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            if (e.BindingExpression.DataItem is ReinfCreatorStirrupFromCss)
            {
                (DataContext as ReinfCreatorStirrupFromCss).PrepateStirrupPointsList(-1);

                RewriteScene();
            }
        }

        /// <summary>
        /// Resets the editor to a non-picking state with all three point categories shown and no
        /// selection, recomputes points, then syncs the UI; the data reset comes first because the
        /// UI helpers read SelectVertexMode.
        /// </summary>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;

            reinfStirrupFromCss.SelectVertexMode = false;
            reinfStirrupFromCss.DrawComponentPoints = true;
            reinfStirrupFromCss.DrawOpeningPoints = true;
            reinfStirrupFromCss.DrawIntersections = true;
            reinfStirrupFromCss.SelectStirrupPoints.Clear();

            reinfStirrupFromCss.PrepareCssPoints(-1);
            reinfStirrupFromCss.PrepateStirrupPointsList(-1);
            reinfStirrupFromCss.ClearPointsColections(true);
            selPointsList = new List<Point>();

            SetNewBarButtonString();
            EnableDlgItems();
            TableVisibility();
            RewriteScene();

            // Zooming after the rewrite lets the extents include the items just drawn.
            sceneControl2D.PresenterScene.ZoomAll(3);
        }

        /// <summary>
        /// Switches the button between start and finish text and tooltip according to
        /// SelectVertexMode.
        /// </summary>
        private void SetNewBarButtonString()
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;

            NewStirrupButton.Content = reinfStirrupFromCss.SelectVertexMode ? Properties.Resources.FinishDefinition : Properties.Resources.StartDefinition;
            if (buttonFinishWidth == null)
            {
                buttonFinishWidth = NewStirrupButton.ActualWidth;
            }

            NewStirrupButton.Width = reinfStirrupFromCss.SelectVertexMode ? buttonFinishWidth.Value : 320;
            NewStirrupButton.ToolTip = reinfStirrupFromCss.SelectVertexMode ? Properties.Resources.FinishDefinitionTT : Properties.Resources.StartDefinitionTT;
        }

        /// <summary>
        /// While picking, the table is disabled so its edits cannot interleave with clicks. Closing
        /// needs more than two points (three at least) and stepping back needs one; e.g. with 3
        /// points both are enabled. In neither mode the enabled states are left as they were.
        /// </summary>
        private void EnableDlgItems()
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;

            grid.IsEnabled = !reinfStirrupFromCss.SelectVertexMode;
            CloseStirrupButton.Visibility = reinfStirrupFromCss.SelectVertexMode ? Visibility.Visible : Visibility.Collapsed;
            StepBackButton.Visibility = reinfStirrupFromCss.SelectVertexMode ? Visibility.Visible : Visibility.Collapsed;
            if (reinfStirrupFromCss.CssVertexSelectMode)
            {
                CloseStirrupButton.IsEnabled = reinfStirrupFromCss.PointsCollectionCount > 2;
                StepBackButton.IsEnabled = reinfStirrupFromCss.PointsCollectionCount > 0;
            }
            else if (reinfStirrupFromCss.OffsetSelectMode)
            {
                CloseStirrupButton.IsEnabled = reinfStirrupFromCss.SelectStirrupPoints.Count > 2;
                StepBackButton.IsEnabled = reinfStirrupFromCss.SelectStirrupPoints.Count > 0;
            }
        }

        /// <summary>
        /// Rebuilds the whole drawing: section, then candidate points for the current mode, then
        /// the stirrup preview and selected offset points on top.
        /// </summary>
        private void RewriteScene()
        {
            scene.ClearItems();

            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;
            Matrix rotate = new Matrix();
            // Matrix.Rotate takes degrees while LcsRotation is in radians; e.g. π/2 gives 90.
            rotate.Rotate(reinfStirrupFromCss.LcsRotation * 180.0 / Math.PI);
            double sizex = -0.0035;
            // Without a section the scene stays empty and the presenter shows a blank drawing.
            if (reinfStirrupFromCss.ReinfSection != null)
            {
                cssPresenterSetup.LcsRotation = reinfStirrupFromCss.LcsRotation;
                // draw section 
                ReinfSectionPresenter.PresentReinfSectionInDlg(reinfStirrupFromCss.ReinfSection, cssPresenterSetup, scene, -1, false, false);

                // draw points
                if (reinfStirrupFromCss.SelectVertexMode == false) 
                {
                    // Outside picking, css-vertex mode labels component edges and depicts fibres
                    // of the first component only; First throws if the section has no components.
                    if (reinfStirrupFromCss.CssVertexSelectMode)
                    {
                        CrossSectionPresenter.LabelComponentEdges(reinfStirrupFromCss.ReinfSection.CrossSection, cssPresenterSetup, scene, true);
                        ICssComponent component = reinfStirrupFromCss.ReinfSection.CrossSection.Components.Items.First();
                        SetupPresenter presenterSetup = new SetupPresenter();
                        presenterSetup.DepictConcretePointsInCss = DepictConcretePoint.FibreFromStirrup;
                        ReinfSectionModelPresenter.CreateMarkAndDepictComponentFibres(component, scene, presenterSetup, reinfStirrupFromCss.LcsRotation, -1 * 0.004);
                    }
                }
                else
                {
                    // While picking, candidate marks are dark blue and already selected ones red.
                    Color markerColor = Colors.DarkBlue;
                    if (reinfStirrupFromCss.CssVertexSelectMode)
                    {
                        foreach (CssPontForStirrup x in reinfStirrupFromCss.PointsList)
                        {
                            // Points are rotated into display orientation, which is also how
                            // selPointsList stores them, so the tolerance match compares like with
                            // like.
                            Point pointT = rotate.Transform(x.CssPoint);
                            scene.AddMark(pointT, Scene2D.MarkShape.CIRCLE, sizex,
                                selPointsList != null && selPointsList.Where(sel => sel.IsEqualWithTolerance(pointT, 1e-09)).Count() > 0 ? Colors.Red : markerColor);
                        }
                    }
                    // Offset mode draws opening and component offset polylines, then the candidate
                    // points allowed by DrawStirrupPoint; each mark carries its InputPointPolyBase
                    // as a tag so a click can recover it.
                    if (reinfStirrupFromCss.OffsetSelectMode)
                    {
                        if (reinfStirrupFromCss.StirrupOffetOpeningPolylines != null)
                        {
                            foreach (var polyX in reinfStirrupFromCss.StirrupOffetOpeningPolylines)
                            {
                                foreach (IPolyLine2D polyOP in polyX.Value)
                                {
                                    var poly = polyOP.Transform(ref rotate);
                                    scene.AddRegion(poly.ConvertAndRounded(), new Scene2D.Pen(markerColor));                           
                                }
                            }
                        }
                        if (reinfStirrupFromCss.StirrupOffetPolylines != null)
                        {
                            foreach (Tuple<IPolyLine2D, int, int> polyOP in reinfStirrupFromCss.StirrupOffetPolylines)
                            {
                                IPolyLine2D poly = polyOP.Item1.Transform(ref rotate);
                                scene.AddRegion(poly.ConvertAndRounded(), new Scene2D.Pen(markerColor));
                            }
                            // draw intersection points

                            if (reinfStirrupFromCss.StirrupPoints != null)
                            {
                                foreach (InputPointPolyBase interPoint in reinfStirrupFromCss.StirrupPoints)
                                {
                                    if (DrawStirrupPoint(interPoint))
                                    {
                                        scene.AddMark(rotate.Transform(interPoint.PointPoly),
                                            Scene2D.MarkShape.CIRCLE, sizex, reinfStirrupFromCss.SelectStirrupPoints.Contains(interPoint) ? System.Windows.Media.Colors.Red : markerColor, interPoint);
                                    }
                                }
                            }
                        }
                    }
                }
                // The stirrup built so far is drawn as a block inserted at the origin, scale 1,
                // rotated by LcsRotation converted to degrees.
                OneStirrup oneStirrup = reinfStirrupFromCss.CreateOneStirrup();
                if (oneStirrup != null)
                {
                    Scene2D sceneStirrup = ReinfSectionPresenter.PresentOneStirrup(reinfStirrupFromCss.ReinfSection.ShearReinf, oneStirrup, Colors.Red, reinfStirrupFromCss.SelectVertexMode);
                    if (sceneStirrup != null)
                        scene.AddBlockInsert(sceneStirrup, 1, reinfStirrupFromCss.LcsRotation * 180.0 / Math.PI, new Point(), "");
                }
                // Selected offset points are redrawn in red last so they stay visible even when
                // their category is hidden.
                if (reinfStirrupFromCss.SelectVertexMode && reinfStirrupFromCss.OffsetSelectMode && reinfStirrupFromCss.StirrupOffetPolylines != null)
                {
                    foreach (InputPointPolyBase interPoint in reinfStirrupFromCss.SelectStirrupPoints)
                    {
                        scene.AddMark(rotate.Transform(interPoint.PointPoly),
                            Scene2D.MarkShape.CIRCLE, sizex, Colors.Red, interPoint);
                    }
                }
            }
            sceneControl2D.PresenterScene.RewriteScene(scene);
        }

        /// <summary>
        /// Maps a point's type to its display checkbox: the three intersection types follow
        /// DrawIntersections, opening vertices follow DrawOpeningPoints and every other type
        /// follows DrawComponentPoints.
        /// </summary>
        private bool DrawStirrupPoint(InputPointPolyBase point)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;
            if (point is InputPointPolyIntersectEdgesTwoComp ||
                point is InputPointPolyIntersectCompAndOpeningEdges ||
                point is InputPointPolyIntersectEdges)
                return reinfStirrupFromCss.DrawIntersections;
            if (point is InputPointPolyOpeningVert)
                return reinfStirrupFromCss.DrawOpeningPoints;           
            return reinfStirrupFromCss.DrawComponentPoints;
        }

        /// <summary>
        /// Row edits can move stirrup vertices, so the drawing is refreshed.
        /// </summary>
        private void Grid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            RewriteScene();
        }

        /// <summary>
        /// Outside picking, scans all rows of PointsCollection, not only the loading one, and fills
        /// empty combobox collections of CssPointsList rows, preselecting the first selected css
        /// point; the scene is redrawn once per row filled.
        /// </summary>
        private void Grid_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;
            if (reinfStirrupFromCss.SelectVertexMode == false)
                foreach(Object itemC in reinfStirrupFromCss.PointsCollection)
                {
                    // fill collections of combobox when is row selecteout of PointsCollection
                    if (itemC is CssPointsList)
                        if( (itemC as CssPointsList).ComponentCollection.Count < 1 || (itemC as CssPointsList).PointsCollection.Count < 1)
                        {
                            (itemC as CssPointsList).FillCollections(reinfStirrupFromCss.CssComponentList, reinfStirrupFromCss.PointsList, 0,
                                Properties.Resources.CssVertex, Properties.Resources.EdgeIntersection, Properties.Resources.IntersectionCssOpeningEdge);
                            (itemC as CssPointsList).IndexPoint = reinfStirrupFromCss.FirstSelCssPointIndex();
                            RewriteScene();
                        }
                }
        }

        /// <summary>
        /// Acts only while picking and only when the first hit item is a Mark. Tagged marks are
        /// offset points; a click on the first selected point once three are selected closes the
        /// loop, e.g. A,B,C then A gives A,B,C,A and ends picking. Untagged marks are css vertices
        /// handed to AddVertexToColection in section coordinates; if it refuses the point nothing
        /// is redrawn.
        /// </summary>
        private void OnHitMouseInScene(IFrameworkDepend caller, IList<object> scenedata, Point pt)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;

            ISceneItem item = scenedata.OfType<ISceneItem>().FirstOrDefault();
            // rotate back point to css coordinates (orientation x must be parallel with border polyline x)
            Matrix rotate = new Matrix();
            // Negative angle undoes the display rotation so the clicked position is in section
            // coordinates.
            rotate.Rotate(-cssPresenterSetup.LcsRotation * 180.0 / Math.PI);
            if (reinfStirrupFromCss.SelectVertexMode && item != null && item is Scene2D.Mark)
            {
                if ((item as Scene2D.Mark).Tag != null && (item as Scene2D.Mark).Tag is InputPointPolyBase) // add to list of offset
                {
                    // The closing match uses a 1e-05 tolerance on the untransformed point
                    // positions.
                    if (reinfStirrupFromCss.SelectStirrupPoints.Count >= 3 && reinfStirrupFromCss.SelectStirrupPoints.First().PointPoly.IsEqualWithTolerance(((item as Scene2D.Mark).Tag as InputPointPolyBase).PointPoly, 1e-05))
                    {
                        reinfStirrupFromCss.SelectStirrupPoints.Add((item as Scene2D.Mark).Tag as InputPointPolyBase);
                        reinfStirrupFromCss.SelectVertexMode = false;

                        SetNewBarButtonString();
                        EnableRadio(true);
                    }
                    else
                        reinfStirrupFromCss.SelectStirrupPoints.Add((item as Scene2D.Mark).Tag as InputPointPolyBase);
                }
                else if (reinfStirrupFromCss.AddVertexToColection(rotate.Transform((item as Scene2D.Mark).Position),
                    Properties.Resources.CssVertex, Properties.Resources.EdgeIntersection, Properties.Resources.IntersectionCssOpeningEdge)) // add to list but from other offset fun
                {
                    // A closed stirrup ends picking and drops the highlights; otherwise the
                    // displayed position is kept for red highlighting.
                    if (reinfStirrupFromCss.IsStirrupClosed())
                    {
                        selPointsList.Clear();

                        reinfStirrupFromCss.SelectVertexMode = false;

                        SetNewBarButtonString();
                        EnableRadio(true);
                    }
                    else
                        selPointsList.Add((item as Scene2D.Mark).Position);
                }
                else
                    return;
                // Reached after any accepted pick, so button states and the drawing follow the new
                // point count.
                EnableDlgItems();
                RewriteScene();
            }
        }

        /// <summary>
        /// Toggles picking. Starting clears earlier points and selections and disables the mode
        /// radios so the mode cannot change mid-definition; finishing drops highlights and
        /// re-enables the radios.
        /// </summary>
        private void NewStirrupClick(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;

            reinfStirrupFromCss.SelectVertexMode = !reinfStirrupFromCss.SelectVertexMode;

            SetNewBarButtonString();

            if (reinfStirrupFromCss.SelectVertexMode) //craet new stirrup
            {
                reinfStirrupFromCss.ClearPointsColections(false);
                reinfStirrupFromCss.SelectStirrupPoints.Clear();

                EnableRadio(false);
            }
            else
            {
                if (reinfStirrupFromCss.PointsCollectionCount == 0) // to prevent exception at StirrupOffetCreator::FindInputPointPolyFromPoint()
                {
                    reinfStirrupFromCss.ClearPointsColections(true);
                }

                selPointsList.Clear();
                EnableRadio(true);
            }

            RewriteScene();
            EnableDlgItems();
        }

        /// <summary>
        /// CloseStirrup reports success; only then does picking end, while the redraw and button
        /// update happen either way.
        /// </summary>
        private void CloseStirrupClick(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;

            if (reinfStirrupFromCss.CloseStirrup())
            {
                reinfStirrupFromCss.SelectVertexMode = false;

                SetNewBarButtonString();
                selPointsList.Clear();
                EnableRadio(true);
            }
            RewriteScene();
            EnableDlgItems();
        }

        /// <summary>
        /// In css-vertex mode the last highlight is dropped only when StepBackBar succeeds and more
        /// than one remains; otherwise all highlights are cleared, e.g. when one remained. Offset
        /// mode removes the last selected point.
        /// </summary>
        private void StepBackClick(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;

            if (reinfStirrupFromCss.CssVertexSelectMode)
            {
                if (reinfStirrupFromCss.StepBackBar() && selPointsList.Count > 1)
                    selPointsList.RemoveAt(selPointsList.Count - 1);
                else
                    selPointsList.Clear();
            }
            else if (reinfStirrupFromCss.OffsetSelectMode && reinfStirrupFromCss.SelectStirrupPoints.Count > 0)
            {
                reinfStirrupFromCss.SelectStirrupPoints.RemoveAt(reinfStirrupFromCss.SelectStirrupPoints.Count - 1);
            }
            RewriteScene();
            EnableDlgItems();
        }

        /// <summary>
        /// Writes the combobox index to the current row's component index and redraws only when it
        /// actually changed.
        /// </summary>
        private void compCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
			if (sender is DataModelComboBox)
			{
                var index = (sender as DataModelComboBox).SelectedIndex;
                if (grid.CurrentCell.Item is CssPointsList)
                    if ((grid.CurrentCell.Item as CssPointsList).IndexComp != index)
                    {
                        (grid.CurrentCell.Item as CssPointsList).IndexComp = index;
                        RewriteScene();
                    }
            }
        }

        /// <summary>
        /// Same as the component handler for the point index, but ignored while picking.
        /// </summary>
        private void pointCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;
            if (sender is DataModelComboBox && reinfStirrupFromCss.SelectVertexMode==false)
            {
                var index = (sender as DataModelComboBox).SelectedIndex;
                if (grid.CurrentCell.Item is CssPointsList)
                    if ((grid.CurrentCell.Item as CssPointsList).IndexPoint != index)
                    {
                        (grid.CurrentCell.Item as CssPointsList).IndexPoint = index;
                        RewriteScene();
                    }
            }
        }

        /// <summary>
        /// Switching mode shows the table only for css-vertex mode and clears collections with that
        /// mode as flag plus the offset selection; no redraw happens here.
        /// </summary>
        private void CssPoints_Click(object sender, RoutedEventArgs e)
        {
            TableVisibility();
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;
            reinfStirrupFromCss.ClearPointsColections(reinfStirrupFromCss.CssVertexSelectMode);

            reinfStirrupFromCss.SelectStirrupPoints.Clear();
        }

        /// <summary>
        /// Blocks or allows switching between the css-vertex and offset modes.
        /// </summary>
        private void EnableRadio(bool enable)
        {
            CssPoints.IsEnabled = enable;
            OffsetPoints.IsEnabled = enable;
        }

        private void TableVisibility()
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;
            pointsTable.Visibility = reinfStirrupFromCss.CssVertexSelectMode ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Inserts after the selected row; with no selection SelectedIndex is -1, so it inserts at
        /// 0. The returned row is selected and made current.
        /// </summary>
        private void NewRow(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;
            grid.SelectedItem = reinfStirrupFromCss.InserVertexToColection(grid.SelectedIndex + 1);
            grid.CurrentItem = grid.SelectedItem;

        }

        /// <summary>
        /// Passes null when no row is selected or it is not a CssPointsList.
        /// </summary>
        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            ReinfCreatorStirrupFromCss reinfStirrupFromCss = DataContext as ReinfCreatorStirrupFromCss;
            reinfStirrupFromCss.DeleteVertexFromCollection(grid.SelectedItem as CssPointsList);
        }

        /// <summary>
        /// The display checkboxes are read by DrawStirrupPoint during the redraw, so a redraw is
        /// all they need.
        /// </summary>
        private void DrawPoints_Click(object sender, RoutedEventArgs e)
        {
            RewriteScene();
        }
    }
}
