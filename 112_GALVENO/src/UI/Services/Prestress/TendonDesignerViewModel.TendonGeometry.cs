/*
 * Handles tendon selection changes in the tendon designer view model, exports tendon span geometry
 * to text files, and builds or rewrites tendon source polygons from an imported polyline or a
 * points table. The selection handlers update ActualTendon and recolor tendons in the 3D view when
 * that view exists, and they redraw the main view through DoActionMainView. Polyline import runs
 * in this order: TestPolyline, a position dialog, discretization, reversal to increasing X, then a
 * shift so the first point lands at the chosen offset. Only after that are the polygons written
 * into a source geometry. Both creation paths end in CreateTendon with
 * TendonCreationType.Polygon1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Unity;
using System.Windows;
using CI.Common;
using System.Windows.Media;
using GALVENO.Services.Prestress;
using Prism.Events;
using GALVENO.Graph2D;
using System.Windows.Controls;
using CI.CommonUI;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using CI.ControlLibraryWpf;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Structure;
using System.IO;
using GALVENO.Services.Setup;
using CI.Geometry3D;
using GALVENO.LibrariesPresentation.Settings;
using CI.Geometry2D;
using RcsModule;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        /// <summary>
        /// Runs when the single selected tendon changes. It sets ActualTendon, which is null when
        /// nothing is selected, and refreshes the losses. If the main region holds a 3D view, it
        /// paints the previous tendon with the default member color and the new one with the
        /// selected color. Each color falls back to the given ARGB value.
        /// </summary>
        private void TendonsOnSelectedChanged(object sender, TendonViewModel oldValue, TendonViewModel newValue)
        {
            if (newValue == null)
            {
                ActualTendon = null;
            }
            else
            {
                ActualTendon = newValue.Tendon;
            }
            RefreshResultLosses();

            // Recoloring is skipped when no View3D view is registered in MainRegion, so the rest
            // of the handler still runs without a 3D view.
            var view3dView = regionManager.Regions["MainRegion"].GetView("View3D");
            if (view3dView != null)
            {
                GetViewSetting();
                if (oldValue != null)
                {
                    // The old tendon is reset before the new one is painted, so if both refer to
                    // the same tendon the selected color set afterwards wins.
                    SetTendonColor(ViewMode.ForceInitial, oldValue.Tendon,
                        GetMemberColor(PaletteSettingItem.MemberDefault, Color.FromArgb(255, 0, 0, 255)));
                }
                if (newValue != null)
                {
                    SetTendonColor(ViewMode.ForceInitial, newValue.Tendon,
                        GetMemberColor(PaletteSettingItem.MemberSelected, Color.FromArgb(255, 255, 0, 255)));
                }
            }
            // The main view is redrawn with false as its single argument, and the tendon command's
            // enabled state is re-evaluated for the new selection.
            DoActionMainView(new object[] { false });
            TendonCommand.RaiseCanExecuteChanged();

            // The load balancing document is refreshed only when the current main-view action is
            // the DoLoadBalancing delegate.
            if (actionMainView == DoLoadBalancing)
            {
                RefreshDocumentLoadBalancing();
            }
        }

        /// <summary>
        /// A change in multi-selection only re-evaluates whether TendonCommand can execute; no view
        /// is redrawn here.
        /// </summary>
        private void TendonsOnMultiSelectedChanged(object sender, IEnumerable<TendonViewModel> oldValue, IEnumerable<TendonViewModel> newValue)
        {
            TendonCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Redraws the main view on a span selection change only when the value really changed and
        /// availableMainRefresh is true; a false flag suppresses the redraw.
        /// </summary>
        internal void TendonSpanOnSelectedChanged(object sender, TendonSourceGeometrySpanViewModel oldValue, TendonSourceGeometrySpanViewModel newValue)
        {
            if (oldValue != newValue && availableMainRefresh)
            {
                DoActionMainView(new object[] { false });
            }
        }

        /// <summary>
        /// Overload for point data items: redraws only on an actual change, without the
        /// availableMainRefresh check used for spans.
        /// </summary>
        internal void TendonPointOnSelectedChanged(object sender, TendonSourceGeometryPointDataViewModel oldValue, TendonSourceGeometryPointDataViewModel newValue)
        {
            if (oldValue != newValue)
            {
                DoActionMainView(new object[] { false });
            }
        }

        /// <summary>
        /// Same behaviour as the point data overload, for polygon point items.
        /// </summary>
        internal void TendonPointOnSelectedChanged(object sender, TendonSourceGeometryPolygonPointViewModel oldValue, TendonSourceGeometryPolygonPointViewModel newValue)
        {
            if (oldValue != newValue)
            {
                DoActionMainView(new object[] { false });
            }
        }

        /// <summary>
        /// Activates the TendonLayout data view in DataRegion. The layout document is visible only
        /// when showDocument is true. Hidden keeps its layout space. If the document is hidden
        /// while its tab is open, the tab moves to Introduction so a hidden tab does not stay
        /// active.
        /// </summary>
        private void ShowTendonsLayout(bool showDocument = false)
        {
            var dataView = GetDataView("TendonLayout") as UserControl;
            if (dataView != null)
            {
                var layoutPresenter = dataView.Content as TendonLayoutPresenter;
                if (layoutPresenter != null)
                {
                    layoutPresenter.TendonLayout.Visibility = showDocument ? Visibility.Visible : Visibility.Hidden;
                    if (!showDocument && Tendons.ActualTabIndex == (int)TendonDesignerTabsEnum.LayoutDocument)
                    {
                        Tendons.ActualTabIndex = (int)TendonDesignerTabsEnum.Introduction;
                    }
                }
                // Activation happens even when the view's content is not a TendonLayoutPresenter.
                regionManager.Regions["DataRegion"].Activate(dataView);
            }
        }

        /// <summary>
        /// Yields one result per tendon in the structural model, each wrapping that tendon's Y and
        /// Z equivalent-load polylines. The precompressed flag is true only for
        /// TendonResultType.PrecompressuredConcrete. Because of yield return, the loads are
        /// computed only while the caller enumerates.
        /// </summary>
        public IEnumerable<ITendonResult> GenerateEquivalentLoads(TendonResultType type, bool continuous)
        {
            foreach (var tendon in Project.StructuralModel.GetTendons())
            {
                CI.Geometry2D.IPolyLine2D equivalentLoadY;
                CI.Geometry2D.IPolyLine2D equivalentLoadZ;
                tendon.GetEquivalentLoads(out equivalentLoadY, out equivalentLoadZ, type == TendonResultType.PrecompressuredConcrete, continuous);
                yield return new TendonLoadResultViewModel(equivalentLoadY, equivalentLoadZ);
            }
        }

        /// <summary>
        /// Writes a tendon's span geometry as a text table: a fixed header line, a line with 1, a
        /// blank line, then the XY table, a blank line and the XZ table. A null plane writes both
        /// tables, and a given plane writes only the matching one. Source geometry that is not 2D
        /// spans gives a file with the header only. Nothing is written when the tendon, its
        /// geometry or the path is null.
        /// </summary>
        private void ExportTendonSourceGeometry(ITendon tendon, string path, Plane? plane)
        {
            if (tendon == null || tendon.Geometry == null || path == null)
                return;

            StringBuilder sb = new StringBuilder();
            sb.Append("// Unit 0-mm 1-m");
            sb.Append(Environment.NewLine);
            sb.Append("1");
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
            var sg = tendon.Geometry.SourceGeometry;
            if (sg is ITendonSourceGeometry2DSpans)
            {
                var spans = sg as ITendonSourceGeometry2DSpans;
                if (!plane.HasValue || (plane.HasValue && plane.Value == Plane.XY))
                {
                    sb.Append("//point        x          y     arctype   parameter\r\n");
                    ExportTendonSGSpans(spans.SpansXY, sb);
                    sb.Append(Environment.NewLine);
                }
                if (!plane.HasValue || (plane.HasValue && plane.Value == Plane.XZ))
                {
                    sb.Append("//point        x          z     arctype   parameter\r\n");
                    ExportTendonSGSpans(spans.SpansXZ, sb);
                }
            }
            File.WriteAllText(path, sb.ToString());
        }

        /// <summary>
        /// Writes one numbered row for each point. The rows are the start of the first span, one
        /// control point per parabolic arc, and finally the last end point. Line segments add no
        /// row; their end only becomes the current point. AppendFormat without a provider uses the
        /// current culture for decimals.
        /// </summary>
        private void ExportTendonSGSpans(IList<ITendonSourceGeometrySpan> spans, StringBuilder sb)
        {
            int numberPoint = 1;
            // pt holds the start of the next segment, since arcs need their start to compute the
            // control point. With no spans, the single final row prints the default point (0, 0)
            // as number 1.
            Point pt = new Point();
            foreach (var span in spans)
            {
                var poly = span.Curve;
                // numberPoint is 1 only before any row is written, so the start point is written
                // once, from the first span.
                if (numberPoint == 1)
                {
                    pt = poly.StartPoint;
                    sb.AppendFormat("{0,5} {1,10:0.000000} {2,10:0.000000} {3,6} {4,10:0.00000}\r\n", numberPoint++, pt.X, pt.Y,
                        1, 0.8);
                }
                foreach (var segment in poly.Segments)
                {
                    if (segment is ParabolicArcSegment2D)
                    {
                        var pbCurve = segment as ParabolicArcSegment2D;
                        var cp = pbCurve.GetControlPoint(ref pt);
                        // The arc parameter is the smaller horizontal distance from the control
                        // point to either end. Example: start X 0, control X 4 and end X 10 give
                        // min(6, 4) = 4.
                        double curvature = Math.Min(Math.Abs(segment.EndPoint.X - cp.X), Math.Abs(pt.X - cp.X));
                        sb.AppendFormat("{0,5} {1,10:0.000000} {2,10:0.000000} {3,6} {4,10:0.00000}\r\n", numberPoint++, cp.X,
                            cp.Y, (UInt32)2, curvature);
                    }
                    // The current point advances after every segment, lines included, so the next
                    // arc starts at the right place.
                    pt = (Point)segment.EndPoint;
                }
            }
            sb.AppendFormat("{0,5} {1,10:0.000000} {2,10:0.000000} {3,6} {4,10:0.00000}\r\n", numberPoint, pt.X, pt.Y, 1, 0.8);
        }

        /// <summary>
        /// Alternative ASCII exporter. With no plane it writes XY and XZ blocks, each after a
        /// comment heading; with a plane it writes only that block, with no heading. File.Create
        /// truncates an existing file, and the file is created even when the geometry is not 2D
        /// spans.
        /// </summary>
        private void ExportTendonSourceGeometry1(ITendon tendon, string path, Plane? plane)
        {
            if (tendon == null || tendon.Geometry == null || path == null)
                return;

            using (FileStream fs = File.Create(path))
            {
                using (var writer = new StreamWriter(fs, Encoding.ASCII))
                {
                    var sg = tendon.Geometry.SourceGeometry;
                    if (sg is ITendonSourceGeometry2DSpans)
                    {
                        var spans = sg as ITendonSourceGeometry2DSpans;
                        if (!plane.HasValue)
                        {
                            writer.WriteLine("// XY");
                            ExportTendonSGSpans1(spans.SpansXY, writer);
                            writer.WriteLine();
                            writer.WriteLine("// XZ");
                            ExportTendonSGSpans1(spans.SpansXZ, writer);
                        }
                        else if (plane.Value == Plane.XY)
                        {
                            ExportTendonSGSpans1(spans.SpansXY, writer);
                        }
                        else if (plane.Value == Plane.XZ)
                        {
                            ExportTendonSGSpans1(spans.SpansXZ, writer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes coordinates scaled by 1000, using the invariant culture: 0.25 becomes 250.000000.
        /// The first start point opens the output. Each parabolic arc appends P, its control point,
        /// length, the reciprocal of the minimal curvature, the absolute start angle and the
        /// min-distance parameter, then its discretized points on new lines. Each line segment
        /// appends L and its end point.
        /// </summary>
        private void ExportTendonSGSpans1(IList<ITendonSourceGeometrySpan> spans, StreamWriter writer)
        {
            bool first = true;
            int Koef = 1000;
            double koefX = 1.0 * Koef;
            double koefY = 1.0 * Koef;
            // The discretizer settings here (Angle 1, two tiles) differ from the polyline import,
            // which uses Angle 10 and one tile of unlimited length.
            PolyLine2DDiscretizator disc = new PolyLine2DDiscretizator();
            disc.Angle = 1;
            disc.NumberOfTiles = 2;
            foreach (var span in spans)
            {
                var poly = span.Curve;
                // pt is reset to each span's own start point instead of carrying over from the
                // previous span.
                Point pt = poly.StartPoint;
                if (first)
                {
                    first = false;
                    writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0,10:0.000000} {1,10:0.000000}", pt.X * koefX, pt.Y * koefY));
                }
                foreach (var segment in poly.Segments)
                {
                    // A fresh polygon for each segment collects only the points that this segment
                    // writes.
                    IPolygon2D polygon = new Polygon2D();
                    if (segment is ParabolicArcSegment2D)
                    {
                        var pbCurve = segment as ParabolicArcSegment2D;
                        var cp = pbCurve.GetControlPoint(ref pt);
                        var minCurv = pbCurve.GetMinimalCurvature(ref pt);

                        var startTg = Math.Abs(pbCurve.GetAngle(ref pt));
                        double curvature = Math.Min(Math.Abs(segment.EndPoint.X - cp.X), Math.Abs(pt.X - cp.X));

                        double length = segment.GetLength(ref pt);
                        writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "\tP\t{0,10:0.000000} {1,10:0.000000}\t{2}\t{3}\t{4}\t{5}", cp.X * koefX, cp.Y * koefY,
                            length, 1 / minCurv, startTg, curvature));
                        disc.Discretize(pt, segment, polygon);
                    }
                    else if (segment is LineSegment2D)
                    {
                        writer.Write("\tL");
                        polygon.Add(segment.EndPoint);
                    }
                    pt = segment.EndPoint;
                    // Segments that are neither arcs nor lines write no tag and no points, but
                    // they still move pt forward.
                    foreach (var newPt in polygon)
                    {
                        writer.Write(Environment.NewLine);
                        writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0,10:0.000000} {1,10:0.000000}", newPt.X * koefX, newPt.Y * koefY));
                    }
                }
            }
        }

        /// <summary>
        /// Checks a polyline before import, showing a warning and returning false on failure. It
        /// must have segments, and its X extent must run exactly from start to end in either
        /// direction. Each segment must also span only its own end X values, and the start and end
        /// X must differ. Zero-length segments are removed in place, so the caller's polyline is
        /// modified.
        /// </summary>
        private bool TestPolyline(CI.Geometry2D.IPolyLine2D poly)
        {
            if (poly == null || !poly.Segments.Any())
            {
                MessageBox.Show(Resources.NoPolylineSelected, Resources.ImportDXF, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            var startpt = poly.StartPoint;
            var endpt = poly.Segments.Last().EndPoint;
            var bounds = poly.Bounds;
            // Example: a polyline from (0,0) to (10,0) that dips back to X = -1 has bounds.Left of
            // -1, not 0, and is rejected.
            if (!(bounds.Left.IsEqual(startpt.X, 1e-10) && bounds.Right.IsEqual(endpt.X, 1e-10)) && !(bounds.Left.IsEqual(endpt.X, 1e-10) && bounds.Right.IsEqual(startpt.X, 1e-10)))
            {
                MessageBox.Show(Resources.SelectedPolylineNotValid, Resources.ImportDXF, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            if (poly.Segments.Count > 1)
            {
                // remove duplicated points

                Point cur = poly.StartPoint;
                // i-- after RemoveAt keeps the index on the segment that moved into the freed
                // slot. cur does not advance for a removed segment because its end equals cur.
                for (int i = 0; i < poly.Segments.Count; i++)
                {
                    var segment = poly.Segments[i];
                    Point end = segment.EndPoint;

                    if (end.X.IsEqual(cur.X) && end.Y.IsEqual(cur.Y))
                    {
                        poly.Segments.RemoveAt(i--);
                    }
                    else
                    {
                        // A segment whose own bounds go past its end X values, such as an arc
                        // bulging beyond its end, fails validation.
                        var segBounds = poly.Segments[i].GetBounds(ref cur);
                        if (!(segBounds.Left.IsEqual(cur.X, 1e-10) && segBounds.Right.IsEqual(end.X, 1e-10)) && !(segBounds.Left.IsEqual(end.X, 1e-10) && segBounds.Right.IsEqual(cur.X, 1e-10)))
                        {
                            MessageBox.Show(Resources.SelectedPolylineNotValid, Resources.ImportDXF, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return false;
                        }
                        cur = end;
                    }
                }
            }
            // Start and end X were taken before the removals, which cannot change them because a
            // removed segment ends where the previous one did.
            if (startpt.X.IsEqual(endpt.X, 1e-10))
            {
                MessageBox.Show(Resources.SelectedPolylineIsVertical, Resources.ImportDXF, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates a new tendon from a checked polyline. After the position dialog, the polyline is
        /// discretized, ordered by increasing X and shifted so its first point sits at (DistanceX,
        /// DistanceY). It is used for the chosen projection, while the other projection gets a flat
        /// two-point line at 0 over the same X range.
        /// </summary>
        private void CreateTendonFromPolyline(CI.Geometry2D.IPolyLine2D poly)
        {
            if (!TestPolyline(poly))
                return;
            var projection = Projection2D.XZ;
            var vd = VerticalDistanceFrom.Top;
            var vdZ = VerticalDistanceFrom.Top;
            var vm = new SettingPositionOfPolylineViewModel();
            vm.IsSettingNew = true;
            vm.DistanceX = 0;
            vm.Projection = projection;
            vm.VerticalDistance = VerticalDistanceFrom.Top;
            vm.DistanceY = 0;
            var window = new PropEditDialog(Project.ContainerStorage, container, vm, false, null, MainWindow);
            window.ShowDialog();
            // Only an explicit false cancels; a null DialogResult continues.
            if (window.DialogResult == false)
                return;

            var discr = new PolyLine2DDiscretizator();
            discr.NumberOfTiles = 1;
            discr.LengthOfTile = double.MaxValue;
            discr.Angle = 10;
            IPolygon2D polygon = new Polygon2D();
            discr.Discretize(poly, ref polygon);
            // Reversal makes X increase along the polygon, since TestPolyline accepts either
            // direction.
            if (polygon.First().X.IsGreater(polygon.Last().X))
                polygon.Reverse();
            Matrix matrix = new Matrix();
            // Each point becomes p - first + offset. Example: first point (5, 2) with DistanceX 1
            // and DistanceY 0 maps to (1, 0), and (8, 3) maps to (4, 1).
            matrix.Translate(-polygon.First().X, -polygon.First().Y);
            var vec = new Vector(vm.DistanceX, vm.DistanceY);
            for (int i = 0; i < polygon.Count; i++)
                polygon[i] = matrix.Transform(Point.Add(polygon[i],vec));
            
            var newY = new Polygon2D();
            newY.Add(new Point(polygon.First().X, 0));
            newY.Add(new Point(polygon.Last().X, 0));
            IPolygon2D polygonXY, polygonXZ;
            if (vm.Projection == Projection2D.XY)
            {
                polygonXY = polygon;
                polygonXZ = newY;
                // The vertical reference from the dialog applies only to the projection that got
                // the polyline; the other keeps Top.
                vd = vm.VerticalDistance;
            }
            else
            {
                polygonXY = newY;
                polygonXZ = polygon;
                vdZ = vm.VerticalDistance;
            }

            var sourceGeometry = Project.StructuralModel.StructureItemFactory.CreateTendonGeometryItemFactory().CreateSourceGeometry2DPolygons();
            var sourceGeometry2D = sourceGeometry as ITendonSourceGeometry2DPolygons;
            sourceGeometry2D.PolygonXY.CreateFromPolygon(polygonXY, vd);
            sourceGeometry2D.PolygonXZ.CreateFromPolygon(polygonXZ, vdZ);
            CreateTendon(TendonCreationType.Polygon1, sourceGeometry);
        }

        /// <summary>
        /// Replaces one projection of an existing polygon source geometry with an imported
        /// polyline. The other projection (XY when importing XZ, and the reverse) gives the default
        /// X offset and the current length. After the shift, the shorter of the two is extended so
        /// both cover the same X range.
        /// </summary>
        private void SettingTendonSourcePolygonFromPolyline(TendonSourceGeometry2DPolygonsViewModel sourceGeometryVM, CI.Geometry2D.IPolyLine2D poly, Projection2D projection)
        {
            if (!TestPolyline(poly))
                return;
            var vd = VerticalDistanceFrom.Top;
            var vm = new SettingPositionOfPolylineViewModel();
            vm.IsSettingNew = false;
            vm.Projection = projection;
            vm.VerticalDistance = VerticalDistanceFrom.Top;
            vm.DistanceY = 0;
            ITendonSourceGeometryPolygon poly1;
            if (projection == Projection2D.XZ)
            {
                poly1 = (sourceGeometryVM.SourceGeometry as ITendonSourceGeometry2DPolygons).PolygonXY;
            }
            else
            {
                poly1 = (sourceGeometryVM.SourceGeometry as ITendonSourceGeometry2DPolygons).PolygonXZ;
            }
            // The current X range of the other projection is captured before the dialog, so the
            // new shape can be matched to it. Its start X is offered as the default offset.
            var startpt = poly1.Curve.StartPoint;
            var endpt = poly1.Curve.Segments.Last().EndPoint;
            vm.DistanceX = startpt.X;
            var dist = endpt.X - startpt.X;
            var window = new PropEditDialog(Project.ContainerStorage, container, vm, false, null, MainWindow);
            window.ShowDialog();
            if (window.DialogResult == false)
                return;
            vd = vm.VerticalDistance;

            var discr = new PolyLine2DDiscretizator();
            discr.NumberOfTiles = 1;
            discr.LengthOfTile = double.MaxValue;
            discr.Angle = 10;
            IPolygon2D polygon = new Polygon2D();
            discr.Discretize(poly, ref polygon);
            if (polygon.First().X.IsGreater(polygon.Last().X))
                polygon.Reverse();

            // The view model is detached while its polygons are rebuilt, and reattached only after
            // Reset at the end.
            sourceGeometryVM.DisconnectFromMainVM(this);
            Matrix matrix = new Matrix();
            matrix.Translate(-polygon.First().X, -polygon.First().Y);
            var vec = new Vector(vm.DistanceX, vm.DistanceY);
            for (int i = 0; i < polygon.Count; i++)
                polygon[i] = matrix.Transform(Point.Add(polygon[i], vec));

            // Example with start offset 0 and the other projection spanning 0 to 20: a new shape
            // of length 25 makes a clone of the other projection's last point at X 25, while a
            // shape of length 15 gets a flat point added at X 20.
            double newDist = polygon.Last().X - polygon.First().X;
            if (newDist.IsGreater(dist))
            {
                ITendonSourceGeometryPolygonPoint newLastpt = ((ICloneable)poly1.Points.Last()).Clone() as ITendonSourceGeometryPolygonPoint;
                newLastpt.HorizontalDistanceValue = polygon.Last().X;
                poly1.AddPoint(newLastpt);
            }
            else if (newDist.IsLesser(dist))
            {
                polygon.Add(new Point(endpt.X, polygon.Last().Y));
            }

            ITendonSourceGeometryPolygon poly2;

            if (projection == Projection2D.XY)
            {
                poly2 = (sourceGeometryVM.SourceGeometry as ITendonSourceGeometry2DPolygons).PolygonXY;
            }
            else
            {
                poly2 = (sourceGeometryVM.SourceGeometry as ITendonSourceGeometry2DPolygons).PolygonXZ;
            }
            poly2.CreateFromPolygon(polygon, vd);

            sourceGeometryVM.Reset(true);
            sourceGeometryVM.ConnectToMainVM(this);
        }

        /// <summary>
        /// Creates a tendon from points entered in a table dialog. The method returns early unless
        /// PointsY or PointsZ has at least two points. Both lists are sorted by X, and the shorter
        /// one is extended so both cover the same X length. Each is then offset by (DistanceX,
        /// DistanceY) or (DistanceX, DistanceZ).
        /// </summary>
        private void CreateTendonFromPointsTable()
        {
            var vm = new PointsTableViewModel();
            vm.IsNew = true;
            var window = new PropEditDialog(Project.ContainerStorage, container, vm, false, null, MainWindow);
            window.ShowDialog();
            if (window.DialogResult == false)
                return;

            if (vm.PointsY == null || vm.PointsY.Count < 2)
            {
                if (vm.PointsZ == null || vm.PointsZ.Count < 2)
                {
                    return;
                }
            }

            var ptsY = vm.PointsY.OrderBy(p => p.X).ToList();
            var ptsZ = vm.PointsZ.OrderBy(p => p.X).ToList();

            double distY = 0, distZ = 0;

            if (ptsY.Count() > 1)
                distY = ptsY.Last().X - ptsY.First().X;

            if (ptsZ.Count() > 1)
                distZ = ptsZ.Last().X - ptsZ.First().X;

            // Example: Y spanning 0 to 10 and Z spanning 0 to 14 give Y an extra point at X 14
            // with its last Y. An empty list first gets a zero point at the other list's first X,
            // so it becomes a flat line.
            if (distY.IsLesser(distZ, 1e-06))
            {
                if (!ptsY.Any())
                {
                    ptsY.Add(new Point(ptsZ.First().X, 0));
                }
                double newDist = distZ - distY;
                ptsY.Add(new Point(ptsY.Last().X + newDist, ptsY.Last().Y));
            }
            else if (distZ.IsLesser(distY, 1e-06))
            {
                if (!ptsZ.Any())
                {
                    ptsZ.Add(new Point(ptsY.First().X, 0));
                }
                double newDist = distY - distZ;
                ptsZ.Add(new Point(ptsZ.Last().X + newDist, ptsZ.Last().Y));
            }

            var currPYs = new Polygon2D();
            var currPZs = new Polygon2D();
            // A new Matrix is the identity, so only the vector offset changes the points.
            Matrix matrix = new Matrix();
            var vec = new Vector(vm.DistanceX, vm.DistanceY);
            for (int i = 0; i < ptsY.Count; i++)
                currPYs.Add(matrix.Transform(Point.Add(ptsY[i], vec)));

            vec = new Vector(vm.DistanceX, vm.DistanceZ);
            for (int i = 0; i < ptsZ.Count; i++)
                currPZs.Add(matrix.Transform(Point.Add(ptsZ[i], vec)));

            var sourceGeometry = Project.StructuralModel.StructureItemFactory.CreateTendonGeometryItemFactory().CreateSourceGeometry2DPolygons();
            var sourceGeometry2D = sourceGeometry as ITendonSourceGeometry2DPolygons;
            sourceGeometry2D.PolygonXY.CreateFromPolygon(currPYs, vm.VerticalDistanceY);
            sourceGeometry2D.PolygonXZ.CreateFromPolygon(currPZs, vm.VerticalDistanceZ);
            // PrimaryGeometry is taken as chosen in the dialog.
            sourceGeometry2D.PrimaryGeometry = vm.PrimaryGeometry;
            CreateTendon(TendonCreationType.Polygon1, sourceGeometry);
        }
    }
}
