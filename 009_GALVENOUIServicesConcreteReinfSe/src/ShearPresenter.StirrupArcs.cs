/*
 * Draws shear results for a reinforced cross-section on a 2D scene: two circle markers at points
 * scaled by sigmax, and arrows whose ends are projected onto a line just beyond the section. The
 * projection works in a frame rotated by the shear angle. The section's extreme points are found
 * in that frame, the arrow points are placed there, and the result is rotated back with the
 * opposite matrix. The extreme-point helpers return points already transformed by the matrix they
 * are given, so callers must compare them only with points transformed by that same matrix. A
 * separate helper builds a text scene listing whichever shear values are not NaN.
 */
using App.Metadata;
using CI.Geometry2D;
using CI.Math;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Presentation2D.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Converter = CI.Common.UnitConverters.PLConverter;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Class to present shear forces on a reinforced section
    /// </summary>
    public static partial class ShearPresenter
    {
        #region Principal shear force

        /// <summary>
        /// Marks p1 and p2, then, only when shearSmall is set, draws one or two arrows running from
        /// P2's projection along a line parallel to the teta direction, just outside the section.
        /// </summary>
        private static void DrawShearStirrupArcs(
            IReinforcedSection reinforcedSect,
            IReinforcedSectModel sectionModel, double sigmax, double teta1,
            Scene2D scene, Point P1, Point P2, double shearMax, double shearMin,
            bool shearSmall, CrossSectionPresenterSetup setup)
        {
            // shearMin is later the divisor of shearMax, so a value within 0.001 of zero ends the
            // drawing before any division.
            if (reinforcedSect == null || Comparer.Zero(shearMin, 0.001))
                return;

            if (double.IsNaN(P1.X) ||
                double.IsNaN(P1.Y) ||
                double.IsNaN(P2.X) ||
                double.IsNaN(P2.Y) ||
                double.IsNaN(shearMin)) return;

            double teta = teta1;

            // Brings teta down by whole turns of PI so that it is at most about PI, for example
            // 4.0 becomes about 0.858. Negative values are left as they are.
            while (Comparer.Greater(teta, System.Math.PI, 0.001))
                teta = teta - System.Math.PI;

            // minus turns the teta direction onto the x axis, and plus is its inverse that maps
            // points back.
            var minus = new Matrix();
            minus.Rotate(-teta * 180 / System.Math.PI);

            var plus = new Matrix();
            plus.Rotate(teta * 180 / System.Math.PI);

            Point p1 = VMath.Mult(P1, sigmax);
            Point p2 = VMath.Mult(P2, sigmax);

            DrawPointMarker(scene, p1, Strings.Units.OSTEXT_MOMENT);
            DrawPointMarker(scene, p2, Strings.Units.OSTEXT_SHEARFORCE);

            if (shearSmall)
            {
                // Both results are in the rotated frame, like P1n and P2n, so their Y values
                // compare directly with rotated coordinates.
                var P0 = FindLowestPointOnPolygons(reinforcedSect.CrossSection, sectionModel, minus);
                var Ptop = FindHighestPointOnPolygons(reinforcedSect.CrossSection, sectionModel, minus);
                var P1n = minus.Transform(p1);
                var P2n = minus.Transform(p2);

                // The larger of the two Y values, pushed 10% farther from the rotated x axis: a
                // highest Y of 0.2 gives a line at 0.22.
                double shearLimit = System.Math.Max(P0.Y, Ptop.Y);

                shearLimit *= 1.1;

                var P1nn = plus.Transform(new Point(P1n.X, shearLimit));
                var P2nn = plus.Transform(new Point(P2n.X, shearLimit));

                double ratio = shearMax / shearMin;

                Point[][] lines;

                // When shearMax is NaN, or is at least ten times shearMin, only the full arrow is
                // drawn. Otherwise a second arrow is drawn, ending at the point Functions.Lerp
                // returns between P2n and P1n for that ratio.
                if (double.IsNaN(shearMax) || Comparer.GreaterOrEqual(ratio, 10, 1e-10))
                {
                    lines = new Point[1][];
                    lines[0] = new[] { P2nn, P1nn };
                }
                else
                {
                    var P3 = Functions.Lerp(P2n, P1n, ratio);
                    var P0N = plus.Transform(new Point(P3.X, shearLimit));
                    lines = new Point[2][];
                    lines[0] = new[] { P2nn, P1nn };
                    lines[1] = new[] { P2nn, P0N };
                }

                // The length is measured in the rotated frame. Rotation keeps distances, so it
                // equals the distance between p1 and p2.
                double size = Functions.DistanceApprox(P1n, P2n);
                double angle = teta * 180 / System.Math.PI;

                // Angles within 1 degree of 270 snap to 270, and angles within 1 degree of 180
                // snap to 360.
                angle = Comparer.Less(System.Math.Abs(System.Math.Round(angle, 4) - 270), 1, 1e-10) ? 270 : angle;
                angle = Comparer.Less(System.Math.Abs(System.Math.Round(angle, 4) - 180), 1, 1e-10) ? 360 : angle;

                // Lifts the angle into 180 or above: for teta 0.5 rad, 28.6 degrees becomes 208.6.
                while (Comparer.Less(angle, 180, 0.001))
                    angle = angle + 180;

                SceneItemBuilder.PolyArrow(scene, lines, P1nn,
                    angle, setup.TendonColorSet, size);
            }
        }

        private static void DrawShearPolyLineDimension(
        IReinforcedSection reinforcedSect, IReinforcedSectModel sectionModel,
        double angle, Scene2D subSceneBg, IPolyLine2D polyline,
            double shearMax, CrossSectionPresenterSetup setup)
        {
            if (polyline == null) return;

            double ang = angle * 180 / System.Math.PI + 90;

            var minus = new Matrix();

            minus.Rotate(-ang);

            var plus = new Matrix();

            plus.Rotate(ang);

            var sectOrig = FindLowestPointOnPolygons(reinforcedSect.CrossSection, sectionModel, minus);

            // Only segment end points are ranked, by their rotated X. The smallest and largest
            // give the two ends of the arrow.
            var thePoint = minus.Transform(polyline.Segments
            .OrderBy(el => minus.Transform(el.EndPoint).X).FirstOrDefault().EndPoint);

            var endPoint = minus.Transform(polyline.Segments
            .OrderBy(el => minus.Transform(el.EndPoint).X)
            .LastOrDefault().EndPoint);

            var sectOrigP = sectOrig;

            var newSectOrig = sectOrigP.Y * 1.1;

            var pinit = plus.Transform(new Point(thePoint.X, newSectOrig));

            var p2 = plus.Transform(new Point(endPoint.X, newSectOrig));

            var aux = new[] { new[] { pinit, p2 } };

            var size = Functions.DistanceApprox(thePoint, endPoint);

            var angle1 = angle * 180 / System.Math.PI + 90;

            // The arrow starts at pinit, and its angle in degrees is the same rotation used for
            // the frame.
            SceneItemBuilder.PolyArrow(subSceneBg, aux, pinit,
                angle1, setup.TendonColorSet, size);
        }

        #endregion

        /// <summary>
        /// Wraps one black circle mark in its own sub-scene, so the text label is attached to that
        /// sub-scene. The mark size is passed to AddMark as it stands.
        /// </summary>
        private static void DrawPointMarker(Scene2D scene, Point point, string text)
        {
            var markScene = new Scene2D();
            double markSize = -0.003;

            markScene.AddMark(point, Scene2D.MarkShape.Circle, markSize, Colors.Black, null);

            scene.AddSubScene(markScene, 1, 0, default(Point), text, null, "");
        }

        /// <summary>
        /// Returns null when shearValue, shearMax and shearMin are all NaN, so callers must handle
        /// a missing scene.
        /// </summary>
        private static Scene2D CreateParameterLabelScene(double verticalOffset, double shearValue, double shearMax, double shearMin)
        {
            var labelScene = new Scene2D();
            string text = string.Empty;
            var converter = new Converter();

            // The unit suffix is built once and appended after every value that is shown.
            string unit = string.Concat(StringResolver.ReadString(609),
                (string)converter.Convert(1d, typeof(string), StringResolver.ReadString(69), null));

            if (!double.IsNaN(shearValue))
            {
                text = string.Concat(text, StringResolver.ReadString(1050),
                    (string)converter.Convert(shearValue, typeof(double), null, null), unit, StringResolver.ReadString(222));
            }

            if (!double.IsNaN(shearMax))
            {
                text = string.Concat(text, StringResolver.ReadString(1061),
                    (string)converter.Convert(shearMax, typeof(double), null, null), unit, StringResolver.ReadString(222));
            }

            if (!double.IsNaN(shearMin))
            {
                text = string.Concat(text, StringResolver.ReadString(1070),
                    (string)converter.Convert(shearMin, typeof(double), null, null), unit, StringResolver.ReadString(222));
            }

            if (text.Equals(string.Empty))
                return null;

            // The colour comes from a freshly created default setup, not from any setup the caller
            // holds.
            SceneItemBuilder.AddText(labelScene, text, new CrossSectionPresenterSetup().TextColor,
                new Point(0, verticalOffset), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom, null, null);

            return labelScene;
        }

        /// <summary>
        /// Returns default(Point) when there are no polygons. Any other result is in the frame of
        /// transform, not in section coordinates.
        /// </summary>
        private static Point FindLowestPointOnPolygons(ICrossSection crossSection, IReinforcedSectModel sectionModel, Matrix transform)
        {
            Point lowest = default(Point);
            IList<IPolygon2D> polygons = GetSectionPolygons(crossSection, sectionModel);

            if (polygons != null)
            {
                double? minY = null;

                foreach (var polygon in polygons)
                {
                    // Takes each polygon's vertex with the smallest transformed Y.
                    Point candidate = polygon.OrderBy(p => transform.Transform(p).Y).FirstOrDefault();
                    Point transformed = transform.Transform(candidate);

                    // A later polygon replaces the current point only if it is lower by more than
                    // 1e-10, so on a tie the first polygon found is kept.
                    if (minY.HasValue && !Comparer.Greater(minY.Value, transformed.Y, 1e-10))
                        continue;

                    minY = transformed.Y;
                    lowest = transformed;
                }
            }

            return lowest;
        }

        private static Point FindHighestPointOnPolygons(ICrossSection crossSection, IReinforcedSectModel sectionModel, Matrix transform)
        {
            Point highest = default(Point);
            IList<IPolygon2D> polygons = GetSectionPolygons(crossSection, sectionModel);

            if (polygons != null)
            {
                double? maxY = null;

                foreach (var polygon in polygons)
                {
                    Point candidate = polygon.MaxBy(p => transform.Transform(p).Y);
                    Point transformed = transform.Transform(candidate);

                    // As in the lowest-point search, a later polygon must be higher by more than
                    // 1e-10 to replace the kept point.
                    if (maxY.HasValue && !Comparer.Less(maxY.Value, transformed.Y, 1e-10))
                        continue;

                    maxY = transformed.Y;
                    highest = transformed;
                }
            }

            return highest;
        }
    }
}
