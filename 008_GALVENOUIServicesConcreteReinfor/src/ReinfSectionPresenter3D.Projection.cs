/*
 * Draws 3D geometry into a 2D scene through a fixed oblique projection and builds a wireframe
 * pyramid for an arrow head. AddLine sends both endpoints through ConvertPoint3D, which tilts the
 * x and y axes by the angles from AlphaRadX and AlphaRadY and adds z straight to the vertical
 * coordinate. AddArrow3DXZ creates a new scene, places a square around the vector scaled by size,
 * and joins the square's corners to the origin. ConvertPoint is a separate planar rotation whose
 * angle is in degrees.
 */
using System;
using Point2D = CI.Geometry2D.Point2D;
using Point3D = CI.Geometry3D.Point3D;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using CI.SceneDrw2D;
using CI.Math;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public static partial class ReinfSectionPresenter3D
    {

        static void AddLine(Point3D pointA, Point3D pointB, Scene2D scene, Scene2D.Pen pen = null)
        {
            scene.AddLine(ConvertPoint3D(pointA.X, pointA.Y, pointA.Z),
                          ConvertPoint3D(pointB.X, pointB.Y, pointB.Z), pen);
        }
        private static Point ConvertPoint3D(double x, double y, double z)
        {
            // The x and y axes lean in opposite directions. For example, the unit x axis maps to
            // about (-0.940, 0.342), the unit y axis to (0.940, 0.342) and the unit z axis to (0,
            // 1).
            return new Point((-x * System.Math.Cos(AlphaRadX()) + y * System.Math.Cos(AlphaRadY())),
                (x * System.Math.Sin(AlphaRadX()) + y * System.Math.Sin(AlphaRadY()) + z));
        }
        static double AlphaRadX()
        {
            // 20 degrees converted to radians, about 0.349. AlphaRadY returns the same value, so
            // both axes lean by the same amount.
            return 20 * System.Math.PI / 180;
        }
        static double AlphaRadY()
        {
            return 20 * System.Math.PI / 180;
        }
        private static Point ConvertPoint(double x, double y, double alpha)
        {
            // The angle is in degrees. With alpha 0 the result is (x, -y), so the point is also
            // mirrored vertically.
            return new Point(x * System.Math.Cos(System.Math.PI / 180 * alpha) + y * System.Math.Sin(System.Math.PI / 180 * alpha),
                x * System.Math.Sin(System.Math.PI / 180 * alpha) - y * System.Math.Cos(System.Math.PI / 180 * alpha));
        }


        public static Scene2D AddArrow3DXZ(double size, Point3D vect, Scene2D.Pen pen = null)
        {
            var scene = new Scene2D();
            // Half the side of the base square, equal to size/4, so the square's side is size/2.
            var a = 0.5 * size / 2;
            var vecStart = new Point3D(vect.X * size, vect.Y * size, vect.Z * size);
            Point3D v_1 = new Point3D();
            Point3D v_2 = new Point3D();
            // The first nonzero component picks the plane of the square: Y-Z, then X-Z, then X-Y.
            // The square is perpendicular to vect only when vect lies along an axis. A zero vect
            // falls through to X-Y, with the square centred on the origin.
            if (!MathUtils.IsZero(vect.X))
            {
                v_1.SetY(a);
                v_2.SetZ(a);
            }
            else if (!MathUtils.IsZero(vect.Y))
            {
                v_1.SetX(a);
                v_2.SetZ(a);
            }
            else
            {
                v_1.SetY(a);
                v_2.SetX(a);
            }
            // These four lines close the square by visiting the corners in the order (+,+), (+,-),
            // (-,-), (-,+).
            AddLine(new Point3D(vecStart.X + v_1.X + v_2.X, vecStart.Y + v_1.Y + v_2.Y, vecStart.Z + v_1.Z + v_2.Z),
                new Point3D(vecStart.X + v_1.X - v_2.X, vecStart.Y + v_1.Y - v_2.Y, vecStart.Z + v_1.Z - v_2.Z), scene, pen);
            AddLine(new Point3D(vecStart.X + v_1.X - v_2.X, vecStart.Y + v_1.Y - v_2.Y, vecStart.Z + v_1.Z - v_2.Z),
                new Point3D(vecStart.X - v_1.X - v_2.X, vecStart.Y - v_1.Y - v_2.Y, vecStart.Z - v_1.Z - v_2.Z), scene, pen);
            AddLine(new Point3D(vecStart.X - v_1.X - v_2.X, vecStart.Y - v_1.Y - v_2.Y, vecStart.Z - v_1.Z - v_2.Z),
                new Point3D(vecStart.X - v_1.X + v_2.X, vecStart.Y - v_1.Y + v_2.Y, vecStart.Z - v_1.Z + v_2.Z), scene, pen);
            AddLine(new Point3D(vecStart.X - v_1.X + v_2.X, vecStart.Y - v_1.Y + v_2.Y, vecStart.Z - v_1.Z + v_2.Z),
                new Point3D(vecStart.X + v_1.X + v_2.X, vecStart.Y + v_1.Y + v_2.Y, vecStart.Z + v_1.Z + v_2.Z), scene, pen);
            // Each base corner is joined to the origin, so the pyramid's apex sits at the origin
            // and its base sits at the scaled tip.
            AddLine(new Point3D(vecStart.X + v_1.X + v_2.X, vecStart.Y + v_1.Y + v_2.Y, vecStart.Z + v_1.Z + v_2.Z),
                new Point3D(0, 0, 0), scene, pen);
            AddLine(new Point3D(vecStart.X + v_1.X - v_2.X, vecStart.Y + v_1.Y - v_2.Y, vecStart.Z + v_1.Z - v_2.Z),
                new Point3D(0, 0, 0), scene, pen);
            AddLine(new Point3D(vecStart.X - v_1.X - v_2.X, vecStart.Y - v_1.Y - v_2.Y, vecStart.Z - v_1.Z - v_2.Z),
                new Point3D(0, 0, 0), scene, pen);
            AddLine(new Point3D(vecStart.X - v_1.X + v_2.X, vecStart.Y - v_1.Y + v_2.Y, vecStart.Z - v_1.Z + v_2.Z),
                new Point3D(0, 0, 0), scene, pen);
            // The returned scene holds eight lines: four for the base and four for the sides.
            return scene;
        }
    }
}
