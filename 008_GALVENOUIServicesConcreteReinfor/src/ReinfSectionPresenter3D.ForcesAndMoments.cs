/*
 * Builds the 3D glyphs drawn beside a reinforced concrete section: a triad of coloured force
 * arrows, three moment arcs with arrowheads, and bar and circle primitives. PresentForces and
 * PresentMoments size their glyph from the section's bounding rectangle. Each builds its pieces in
 * a temporary Scene2D in local coordinates, then adds that scene once to the caller's scene at a
 * point derived from the load point. AddArc scales the unit half-circle points from
 * CreatePoinsOnArc and puts an arrowhead at one end. AddBar3D joins two AddCircle end caps with a
 * surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows;
using System.Windows.Media;

using GALVENO.StructModel.Libraries.InternalForces;
using CI.GiCL3D;
using CI.SceneDrw3D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Services;
using GALVENO.UI.Services.Concrete;
using GALVENO.UI.Model;
using CI.Geometry3D;
using Singletons;


namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Provides methods for presenting the reinforced concrete section in 3d space.
    /// </summary>
    public static partial class ReinfSectionPresenter3D
    {
        #region Private methods
        /// <summary>
        /// Method present force in 3D space.
        /// </summary>
        /// <param name="crossSection">Presented cross-section.</param>
        /// <param name="scene">Scene,in which presented cross-section.</param>
        /// <param name="lcsRotation">Rotation angle.</param>
        /// <param name="loadPoint">Load point.</param>
        private static void PresentForces(ICrossSection crossSection, Scene2D scene, double lcsRotation, Point loadPoint)
        {
            // The glyph is sized from this bounding rectangle, so larger sections get
            // proportionally larger arrows.
            Rect2D rect = crossSection.GetRectangle(0, -1);
            Scene2D tempScene = new Scene2D();

            // Rotation by lcsRotation, converted from radians to degrees, about the origin; it
            // swings the Y and Z tips and labels into the local axes, while the X shaft is left
            // unrotated.
            Matrix transformMatrix = new Matrix();
            transformMatrix.RotateAt(
                lcsRotation * 180 / Math.PI,
                0,
                0);
            
            // Example: a 1.0 by 0.5 rectangle gives 1.0 / 5 = 0.2; a 0.1 by 0.1 section gives
            // 0.02, which the next line raises to 0.05.
            double lenght = Math.Max(
                rect.Width,
                rect.Height) / 5.0;
            double LMinVect = 0.05;

            lenght = Math.Max(lenght, LMinVect);

            // LMinVect is reused: after acting as the 0.05 lower bound it becomes the arrowhead
            // size, one third of the arrow length (0.2 gives about 0.067).
            LMinVect = lenght / 3.0;
            // Stroke width scales with the arrow length, so the proportion stays the same for any
            // section size.
            double forceVectorWidth = ThicknessDiagramLine * lenght * 10.0;

            Scene2D.Pen penXDirectionVector = new Scene2D.Pen(AxisXColor(), forceVectorWidth);
            Scene2D.Pen penYDirectionVector = new Scene2D.Pen(AxisYColor(), forceVectorWidth);
            Scene2D.Pen penZDirectionVector = new Scene2D.Pen(AxisZColor(), forceVectorWidth);
            double labelHeight = LabelHeight;

            // The X shaft runs from the origin to -lenght along X, with no rotation applied.
            ISceneItem itemAxis = tempScene.AddLineSegment(
                new Point3D(0.0, 0.0, 0.0),
                new Point3D(-lenght, 0.0, 0.0),
                penXDirectionVector);

            // The other two shafts are passed their tip points (lenght, 0) and (0, lenght) after
            // rotation, together with the origin; with lcsRotation 0 the tips are unchanged.
            AddArrow(
                transformMatrix.Transform(new Point(lenght, 0)), new Point(), tempScene, penYDirectionVector);

            AddArrow(
                transformMatrix.Transform(new Point(0, lenght)), new Point(), tempScene, penZDirectionVector);

            // An X arrowhead of size LMinVect, pointing along +X, is placed at the far end of the
            // X shaft.
            tempScene.AddImage3DAt(
                AddVector(
                    LMinVect,
                    new Point3D(1.0, 0.0, 0.0),
                    penXDirectionVector),
                1,
                0.0,
                new Point3D(-lenght, 0.0, 0.0));

            ISceneItem itemText = tempScene.AddText(
                DrawingHelpers.StringLoader.ReadString(197),
                labelHeight,
                new Point3D(-lenght, 0.0, 0.0),
                0.0,
                Scene2D.TextAlign.CenterCenter,
                new Scene2D.Font(
                    string.Empty,
                    penXDirectionVector.Color,
                    Scene2D.FontStyle.Regular,
                    null));

            // The Y head is turned by the same angle as the matrix, so it stays aligned with the
            // rotated tip it sits on.
            tempScene.AddImage3DAt(
                AddVector(
                    LMinVect,
                    new Point3D(0.0, -1.0, 0.0),
                    penYDirectionVector),
                1,
                lcsRotation * 180 / Math.PI,
                transformMatrix.Transform(
                new Point3D(0.0, lenght, 0.0)));

            // A rotation of about ±π (tolerance 1e-5) maps the tip (0, lenght) to (0, -lenght), so
            // the label is right-aligned instead of centred.
            Scene2D.TextAlign textAlign = Math.Abs(lcsRotation).IsApproximatelyEqualTo(Math.PI, 1e-5)
                ? Scene2D.TextAlign.RightCenter
                : Scene2D.TextAlign.CenterCenter;

            itemText = tempScene.AddText(
                DrawingHelpers.StringLoader.ReadString(200),
                labelHeight,
                transformMatrix.Transform(new Point3D(0.0, lenght, 0.0)),
                0.0,
                textAlign,
                new Scene2D.Font(
                    string.Empty,
                    penYDirectionVector.Color,
                    Scene2D.FontStyle.Regular,
                    null));

            ISceneItem itemVector = tempScene.AddImage3DAt(
                AddVector(
                    LMinVect,
                    new Point3D(0.0, 0.0, -1.0),
                    penZDirectionVector),
                1,
                lcsRotation * 180 / Math.PI,
                transformMatrix.Transform(
                new Point3D(0.0, 0.0, lenght)));

            // The Z label gets its own pair of alignments: RightTop near ±π, otherwise
            // RightCenter.
            textAlign = Math.Abs(lcsRotation).IsApproximatelyEqualTo(Math.PI, 1e-5)
                ? Scene2D.TextAlign.RightTop
                : Scene2D.TextAlign.RightCenter;

            itemText = tempScene.AddText(
                DrawingHelpers.StringLoader.ReadString(205),
                labelHeight,
                transformMatrix.Transform(new Point3D(0.0, 0.0, lenght)),
                0.0,
                textAlign,
                new Scene2D.Font(
                    string.Empty,
                    penZDirectionVector.Color,
                    Scene2D.FontStyle.Regular,
                    null));

            // The load point's X and Y become the Z and Y of a 3D point, and that point is rotated
            // by the same matrix as the glyph.
            Point location = transformMatrix.Transform(
                new Point3D(0.0, loadPoint.Y, loadPoint.X));

            // The whole temporary scene goes in as one image, so every part of the glyph moves
            // together.
            ISceneItem item = scene.AddImage3DAt(tempScene, 1, 0.0, location);
        }

        /// <summary>
        /// Method present moments in 3D space.
        /// </summary>
        /// <param name="crossSection">Presented cross-section.</param>
        /// <param name="scene">Scene,in which presented cross-section.</param>
        /// <param name="lcsRotation">Rotation angle.</param>
        /// <param name="loadPoint">Load point.</param>
        private static void PresentMoments(ICrossSection crossSection, Scene2D scene, double lcsRotation, Point loadPoint)
        {
            Rect2D rect = crossSection.GetRectangle(0, -1);
            Scene2D tempScene = new Scene2D();

            // Same sizing as PresentForces; here LMinVect only serves as the 0.05 lower bound.
            double lenght = Math.Max(
                rect.Width,
                rect.Height) / 5.0;
            double LMinVect = 0.05;

            lenght = Math.Max(lenght, LMinVect);

            double moment3DWidth = ThicknessDiagramLine * lenght * 10.0;

            Scene2D.Pen pen3D = new Scene2D.Pen(AxisXColor(), moment3DWidth);
            Scene2D.Pen penMx3D = new Scene2D.Pen(AxisYColor(), moment3DWidth);
            Scene2D.Pen penMy3D = new Scene2D.Pen(AxisZColor(), moment3DWidth);
            double heightText = LabelHeight;

            // First arc: a half circle in the YZ plane with positive size; arrowInBegin is false,
            // so the head sits at the last point (170°).
            ISceneItem itemAxis = tempScene.AddImage3DAt(
                AddArc(
                    lenght,
                    CreatePoinsOnArc(0, 0.0),
                    pen3D,
                    false),
                1,
                0.0,
                new Point());

            // The label sits at the top of the first arc, at (0, lenght, 0).
            ISceneItem itemText = tempScene.AddText(
                DrawingHelpers.StringLoader.ReadString(210),
                heightText,
                new Point3D(0.0, lenght, 0.0),
                0.0,
                Scene2D.TextAlign.CenterBottom,
                new Scene2D.Font(
                    string.Empty,
                    pen3D.Color,
                    Scene2D.FontStyle.Regular,
                    null));

            // A MyCoefficient of about 1 keeps lcsRotation; any other value adds π, turning the
            // arc half a turn. Example: lcsRotation 3π/2 with a coefficient of -1 gives 5π/2,
            // which the loop reduces to π/2.
            double angleRotationAxis = Forces3D.MyCoefficient.IsApproximatelyEqualTo(1.0, 0.001) ? lcsRotation : lcsRotation + Math.PI;

            // Only values above 2π are reduced; negative angles are left as they are.
            while (angleRotationAxis.IsApproximatelyGreater(Math.PI * 2, 1e-5))
            {
                angleRotationAxis -= Math.PI * 2;
            }

            // At ±π the arrowhead moves to the start of the arc, which reverses the direction the
            // arc shows.
            bool axisInversion = Math.Abs(angleRotationAxis).IsApproximatelyEqualTo(Math.PI, 1e-5);

            // Second arc: XZ plane, starting at angleRotationAxis, and the image is also rotated
            // by that angle in degrees. The negative size mirrors the points through the origin.
            itemAxis = tempScene.AddImage3DAt(
                AddArc(
                    -lenght,
                    CreatePoinsOnArc(1, angleRotationAxis),
                    penMx3D,
                    axisInversion),
                1,
                angleRotationAxis * 180.0 / Math.PI,
                new Point());

            itemText = tempScene.AddText(
                DrawingHelpers.StringLoader.ReadString(213),
                heightText,
                new Point3D(0.0, 0.0, -lenght),
                0.0,
                Scene2D.TextAlign.RightTop,
                new Scene2D.Font(
                    string.Empty,
                    penMx3D.Color,
                    Scene2D.FontStyle.Regular,
                    null));

            // Unlike the second arc, this angle only picks which end gets the arrowhead; the third
            // arc is built and placed with angle 0.
            double angleRotation = Forces3D.MzCoefficient.IsApproximatelyEqualTo(1.0, 0.001) ? lcsRotation : lcsRotation + Math.PI;

            while (angleRotation.IsApproximatelyGreater(Math.PI * 2, 1e-5))
            {
                angleRotation -= Math.PI * 2;
            }

            axisInversion = Math.Abs(angleRotation).IsApproximatelyEqualTo(Math.PI, 1e-5);

            // Third arc: XY plane, mirrored by the negative size.
            itemAxis = tempScene.AddImage3DAt(
                AddArc(
                    -lenght,
                    CreatePoinsOnArc(2, 0.0),
                    penMy3D,
                    axisInversion),
                1,
                0.0,
                new Point());

            itemText = tempScene.AddText(
                DrawingHelpers.StringLoader.ReadString(218),
                heightText,
                new Point3D(0.0, -lenght, 0.0),
                0.0,
                Scene2D.TextAlign.RightTop,
                new Scene2D.Font(
                    string.Empty,
                    penMy3D.Color,
                    Scene2D.FontStyle.Regular,
                    null));

            // Unlike the force location this point is not rotated; it is shifted 2.3 lengths
            // toward negative X. Example: lenght 0.2 gives X = -0.46.
            Point location = new Point3D(
                -lenght * 2.3,
                loadPoint.Y,
                loadPoint.X );

            scene.AddImage3DAt(tempScene, 1, 0.0, location);
        }

        /// <summary>
        /// Add arc in 3D space.
        /// </summary>
        /// <param name="size">Size of arc.</param>
        /// <param name="points">Points on arc.</param>
        /// <param name="pen">Pen.</param>
        /// <param name="arrowInBegin">Add arrow?</param>
        /// <returns>Arc.</returns>
        private static Scene2D AddArc(double size, IList<Point3D> points, Scene2D.Pen pen, bool arrowInBegin = true)
        {
            Scene2D scene = new Scene2D();

            // Consecutive points are joined, so n points give n - 1 segments (17 points give 16).
            // Every coordinate is multiplied by size, so a negative size mirrors the arc.
            for (int i = 0; i < points.Count - 1; i++)
            {
                AddPolyLine3DInScene(
                    new Point3D(points[i].X * size, points[i].Y * size, points[i].Z * size),
                    new Point3D(points[i + 1].X * size, points[i + 1].Y * size, points[i + 1].Z * size),
                    scene,
                    pen);
            }

            // The head direction runs from the chosen end point to the point four steps inside the
            // arc. This needs at least five points; with 17 points the inner index is 4 or 12.
            Point3D arrowPoint = null;
            int index = 0;
            int iterator = 4;
            if (arrowInBegin)
            {
                arrowPoint = points.FirstOrDefault();
                index = iterator;
            }
            else
            {
                arrowPoint = points.LastOrDefault();
                index = points.Count - 1 - iterator;
            }

            Point3D point = points[index];

            // The direction is taken from the unscaled points, while the head is placed at the
            // scaled end point.
            Matrix44 rotationMatrixLine = new Vector3D(
                point.X - arrowPoint.X,
                point.Y - arrowPoint.Y,
                point.Z - arrowPoint.Z).GetMatrix44FromVector();

            // The arrowhead is half the arc size and is placed at the scaled end point.
            ISceneItem item = scene.AddImage3DAt(
                AddArrow3D(
                    size / 2,
                    rotationMatrixLine,
                    pen),
                1,
                0.0,
                new Point3D(arrowPoint.X * size,
                          arrowPoint.Y * size,
                          arrowPoint.Z * size));

            return scene;
        }

        /// <summary>
        /// Create a set of points on a circle.
        /// </summary>
        /// <param name="param">Selects which coordinates to use XY, XZ or YZ plane.</param>
        /// <param name="startAngle">Rotation angle.</param>
        /// <returns>Poins on arc.</returns>
        private static IList<Point3D> CreatePoinsOnArc(int param, double startAngle)
        {
            // i runs from 1 to 17, giving 17 points at 10°, 20° … 170° plus startAngle. The 0° and
            // 180° ends are left out, so the half circle stays open.
            int startIndex = 1;
            IList<Point3D> result = new List<Point3D>();
            int pointCount = 18;

            for (int i = startIndex; i <= pointCount - startIndex; i++)
            {
                // Example: i = 9 gives π/2 + startAngle; with param 2 and a start of 0 the point
                // is (0, 1, 0).
                double angle = ((Math.PI) / (pointCount) * i) + startAngle;

                // param 2 gives the XY plane and 1 gives XZ; any other value gives YZ, with sine
                // on Y and cosine on Z.
                if (param == 2)
                {
                    result.Add(new Point3D(
                        Math.Cos(angle),
                        Math.Sin(angle),
                        0.0));
                }
                else if (param == 1)
                {
                    result.Add(new Point3D(
                        Math.Cos(angle),
                        0.0,
                        Math.Sin(angle)));
                }
                else
                {
                    result.Add(new Point3D(
                        0.0,
                        Math.Sin(angle),
                        Math.Cos(angle)));
                }
            }

            return result;
        }

        /// <summary>
        /// One colour per axis; the force triad and the moment arcs use the same three.
        /// </summary>
        private static Color AxisXColor()
        {
            return Colors.DodgerBlue;
        }

        private static Color AxisYColor()
        {
            return Colors.Orange;
        }

        private static Color AxisZColor()
        {
            return Colors.Green;
        }

        /// <summary>
        /// Presents bar in 3D space.
        /// </summary>
        /// <param name="diameter">Diameter of the bar.</param>
        /// <param name="len">Length of the bar.</param>
        /// <param name="color">Color of the bar.</param>
        /// <returns>Bar in 3D space.</returns>
        private static Scene2D AddBar3D(double diameter, double len, Color color)
        {
            // AddCircle builds caps in the YZ plane, one at the origin and one at (len, 0, 0), so
            // they stand across a bar along X. AddSurfaceTrunk joins them with the same diameter
            // and colour.
            Scene2D scene = new Scene2D();

            ISceneItem item = scene.AddImage3DAt(
                AddCircle(
                    diameter,
                    color,
                    false,
                    color),
                1,
                0.0,
                new Point());

            item = scene.AddImage3DAt(
                AddCircle(
                    diameter,
                    color,
                    false,
                    color),
                1,
                0.0,
                new Point3D(len, 0.0, 0.0));

            item = scene.AddImage3DAt(
                AddSurfaceTrunk(
                    diameter,
                    color,
                    len),
                1,
                0.0,
                new Point());

            return scene;
        }

        /// <summary>
        /// This overload takes the bar's end point. Its caps still come from AddCircle in the YZ
        /// plane, and the second cap is only moved to len.
        /// </summary>
        private static Scene2D AddBar3D(double diameter, Point3D len, Color color)
        {
            Scene2D scene = new Scene2D();

            ISceneItem item = scene.AddImage3DAt(
                AddCircle(
                    diameter,
                    color,
                    false,
                    color),
                1,
                0.0,
                new Point());

            item = scene.AddImage3DAt(
                AddCircle(
                    diameter,
                    color,
                    false,
                    color),
                1,
                0.0,
                new Point3D(len.X, len.Y, len.Z));

            item = scene.AddImage3DAt(
                AddSurfaceTrunk(
                    diameter,
                    color,
                    len),
                1,
                0.0,
                new Point());

            return scene;
        }

        /// <summary>Method which add circle in scene.</summary>
        /// <param name="diameter">Diameter of circle.</param>
        /// <param name="color">Color.</param>
        /// <param name="brush">Brush.</param>
        /// <param name="colorBrush">Color of brush.</param>
        /// <returns>Section.</returns>
        private static Scene2D AddCircle(double diameter, Color color, bool brush, Color colorBrush)
        {
            Scene2D scene = new Scene2D();

            // Both outline and polygon use a zero-width pen.
            Scene2D.Pen pen = new Scene2D.Pen(color, 0.0);

            // Steps of 10° from 0 to 360 inclusive (tolerance 1e-10) give 37 points. The last
            // point equals the first, which closes the outline.
            double angle = 10.0;
            double angleTemp = 0.0;

            IList<Point> points = new List<Point>();

            while (angleTemp.IsApproximatelyLessOrEqualThan(360.0, 1e-10))
            {
                // The radius is diameter / 2, with sine on Y and cosine on Z; at 0° the point is
                // (0, 0, r).
                double x1 = (diameter / 2) * Math.Sin((angleTemp / 180.0) * Math.PI);
                double x2 = (diameter / 2) * Math.Cos((angleTemp / 180.0) * Math.PI);

                // A Point3D is stored in the list of Point and relies on the libraries'
                // conversion.
                points.Add(new Point3D(0.0, x1, x2));

                angleTemp += angle;
            }

            // With brush true the result is a polygon filled with colorBrush; with false it is an
            // outline only, and colorBrush is unused.
            if (brush)
            {
                ISceneItem item = scene.AddPolygon(
                    points.ConvertToPoints2D(true),
                    pen,
                    new Scene2D.Brush(colorBrush));
            }
            else
            {
                ISceneItem item = scene.AddPolyline(
                    points.ConvertToPoints2D(true),
                    pen);
            }

            return scene;
        }
        #endregion
    }
}
