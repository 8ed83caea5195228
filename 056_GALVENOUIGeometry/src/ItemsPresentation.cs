/*
 * Draws helper annotations into a Scene2D: a number at each vertex of every component outline of a
 * cross-section, and a pair of dash-dot arrows labelled y and z around a bounding box. Vertex
 * numbering walks each outline's start point and then the end points of its segments. At each
 * vertex it takes a bisector direction from the two neighbouring points and turns it inward using
 * a point-in-region test. The number is then placed a fixed distance along that direction. The
 * axis routine first widens a box that is flat in either direction, then builds both arrows in a
 * separate scene that is inserted as one block.
 */
namespace GALVENO.UI.Geometry
{
    using System;
    using System.Windows;
    using CI.GiCL2D;
    using CI.Presentation2D;
    using CI.SceneDrw2D;

    /// <summary>
    /// Class for presenting the items
    /// </summary>
    public class ItemsPresentation
    {
        /// <summary>
        /// Only the X and Y coordinates are carried over into the WPF point.
        /// </summary>
        private static Point ConvertToPoint(CI.Geometry2D.IdaComPoint2D idaComPoint)
        {
            return new Point(idaComPoint.X, idaComPoint.Y);
        }

        /// <summary>
        /// Number a generally shape
        /// </summary>
        /// <param name="crossSection">A cross-section</param>
        /// <param name="scene">The scene</param>
        public static void LabelCssVertexes(GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, Scene2D scene)
        {
            // The same text height is used for every vertex label of every component.
            double distNum = -4 / 1000.0;
            foreach (var component in crossSection.Components.Items)
            {
                if (component == null)
                {
                    continue;
                }

                var pointInside = new CI.Geometry2D.PointInsideRegion2D(component.Geometry.Outline);
                pointInside.Method = CI.Geometry2D.PointInsideRegion2D.MethodType.RayCasting;
                var p = ConvertToPoint(component.Geometry.Outline.StartPoint);
                // The first vertex's previous neighbour is the end of the second-to-last segment
                // and its next neighbour is the end of the first segment, so the outline needs at
                // least two segments or this index is negative.
                var p1 = ConvertToPoint(component.Geometry.Outline.Segments[component.Geometry.Outline.Segments.Count - 2].EndPoint);
                var p2 = ConvertToPoint(component.Geometry.Outline.Segments[0].EndPoint);
                var vert = GetVertexVector(p, p1, p2);
                double side = 1 / 1000.0;

                // Step 1/1000 along the bisector; if that point falls outside the region the
                // vector is reversed, so the label is pushed inward from the vertex.
                Point testPoint = new Point(p.X + (vert.X * side), p.Y + (vert.Y * side));
                if (!pointInside.IsInside(ref testPoint))
                {
                    vert *= -1;
                }

                // Numbering restarts at 1 for each component.
                int i = 0;
                LabelVertex(scene, ++i, distNum, p, vert);

                // Visits the end points of segments 0 to Count-2, so an outline with Count
                // segments gets Count labels. For example, 4 segments give label 1 at the start
                // and labels 2 to 4 at the ends of segments 0, 1 and 2.
                for (int id = 0; id < component.Geometry.Outline.Segments.Count - 1; id++)
                {
                    p1 = p;
                    p = ConvertToPoint(component.Geometry.Outline.Segments[id].EndPoint);
                    p2 = ConvertToPoint(component.Geometry.Outline.Segments[id + 1].EndPoint);
                    vert = GetVertexVector(p, p1, p2);

                    testPoint = new Point(p.X + (vert.X * side), p.Y + (vert.Y * side));
                    if (!pointInside.IsInside(ref testPoint))
                    {
                        vert *= -1;
                    }

                    LabelVertex(scene, ++i, distNum, p, vert);
                }
            }
        }

        /// <summary>
        /// Percentation of the axis
        /// </summary>
        /// <param name="scene">The scene</param>
        /// <param name="leftDown">The left-down corner</param>
        /// <param name="rightUp">The right-up corner</param>
        /// <param name="centre">The centre</param>
        /// <param name="color">The colour</param>
        public static void PresentAxis(Scene2D scene, Point leftDown, Point rightUp, Point centre, System.Windows.Media.Color color)
        {
            // A zero-width box (within 0.001) is widened in X by its height capped at 0.1, or by
            // 0.1 if it is also zero-height. For example, corners (0,0) and (0,0.04) become X from
            // -0.02 to 0.02.
            if (Extension.IsEqual(leftDown.X, rightUp.X, 0.001))
            {
                double x = Extension.IsEqual(leftDown.Y, rightUp.Y, 0.001) ? 0.1 : Math.Min(0.1, Math.Abs(leftDown.Y - rightUp.Y));
                leftDown.X += -x / 2;
                rightUp.X += x / 2;
            }

            // This runs after the X widening, so a box that is a single point first gets 0.1 in X.
            // Then min(0.1, 0.1) gives it 0.1 in Y as well.
            if (Extension.IsEqual(leftDown.Y, rightUp.Y, 0.001))
            {
                double x = Extension.IsEqual(leftDown.X, rightUp.X, 0.001) ? 0.1 : Math.Min(0.1, Math.Abs(leftDown.X - rightUp.X));
                leftDown.Y += -x / 2;
                rightUp.Y += x / 2;
            }

            // Arrow overhang is a tenth of the larger side, capped at half of the DistDimLines
            // setting. For example, a 2 by 1 box gives 0.2 unless the setting is below 0.4.
            double d = Math.Min(Math.Max(rightUp.X - leftDown.X, rightUp.Y - leftDown.Y) / 10, Properties.Settings.Default.DistDimLines / 2);
            var scAxis = new Scene2D();

            var pen = new Scene2D.Pen(color, 0);
            pen.DashDot(-3 / 1000.0, 0.5);
            Scene2D.CommonShape type = Scene2D.CommonShape.Arrow;
            double distText = -5 / 1000.0;
            // The box corners are offset by centre. The y arrow runs horizontally through centre
            // from d before the left edge to 2d past the right edge, and its label sits at the
            // arrow tip.
            Point p = new Point(rightUp.X + (2 * d) + centre.X, centre.Y);
            scAxis.AddLineMarked(new Point(leftDown.X - d + centre.X, centre.Y), p, null, type, distText, pen);
            scAxis.AddText("y", -5 / 1000.0, p, 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Middle, new Scene2D.FontPattern(string.Empty, color), null);

            // The z arrow is built the same way vertically, from d below the bottom to 2d above
            // the top.
            p = new Point(centre.X, rightUp.Y + (2 * d) + centre.Y);
            scAxis.AddLineMarked(new Point(centre.X, leftDown.Y - d + centre.Y), p, null, type, distText, pen);
            scAxis.AddText("z", -5 / 1000.0, p, 0, Scene2D.TextAlign.Left, new Scene2D.FontPattern(string.Empty, color), null);

            scene.AddBlockInsert(scAxis, 1, 0, new Point(), string.Empty, null, string.Empty);
        }

        /// <summary>
        /// Get unit vector of an edge point, created by the point and its previous and next points
        /// </summary>
        /// <param name="point">The point</param>
        /// <param name="prev">The previous point</param>
        /// <param name="next">The next point</param>
        /// <returns>A unit vector</returns>
        private static Vector GetVertexVector(Point point, Point prev, Point next)
        {
            // Averaging the unit vectors toward both neighbours gives the direction of the angle's
            // bisector at the vertex, which is then normalised to unit length.
            var v1 = point.UnitVector(prev);
            var v2 = point.UnitVector(next);
            var unitsumV = (v1 + v2) / 2.0;
            return new Point(0, 0).UnitVector(new Point(unitsumV.X, unitsumV.Y));
        }

        /// <summary>
        /// Put number vertex
        /// </summary>
        /// <param name="scene">The scene</param>
        /// <param name="indecPoint">The number of the point</param>
        /// <param name="textH">The height of the text</param>
        /// <param name="point">The vertex point</param>
        /// <param name="vect">The unit vector of the point</param>
        private static void LabelVertex(Scene2D scene, int indecPoint, double textH, Point point, Vector vect)
        {
            // Labels are anchored 10/1000 along the unit vector from the vertex.
            const double Dist = 10 / 1000.0;

            Point p = new Point((Dist * vect.X) + point.X, (Dist * vect.Y) + point.Y);
            Scene2D.TextAlign align = Scene2D.TextAlign.Left;
            // Horizontal alignment follows the sign of the vector's X. Near zero centres the text,
            // and negative X aligns it right. For example, a vector (-0.7, 0.7) ends up as Right |
            // Bottom.
            if (vect.X.IsZero(0.001))
            {
                align = Scene2D.TextAlign.Center;
            }
            else if (vect.X.IsLesser(0.001))
            {
                align = Scene2D.TextAlign.Right;
            }

            // Vertical alignment follows Y in the same way: near zero gives Middle, negative gives
            // Top, and positive gives Bottom.
            if (vect.Y.IsZero(0.001))
            {
                align |= Scene2D.TextAlign.Middle;
            }
            else if (vect.Y.IsLesser(0.001))
            {
                align |= Scene2D.TextAlign.Top;
            }
            else
            {
                align |= Scene2D.TextAlign.Bottom;
            }

            scene.AddText(indecPoint.ToString(), textH, p, 0, align, null, null);
        }
    }
}
