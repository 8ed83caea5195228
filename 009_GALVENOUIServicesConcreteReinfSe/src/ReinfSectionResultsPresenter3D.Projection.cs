/*
 * Builds small line-drawing glyphs for a 3D results view by projecting 3D points onto a 2D scene
 * with one fixed oblique projection. DrawOrientedTriad draws a rectangle-based pyramid whose
 * orientation comes from a camera matrix. DrawSectionMarker draws a planar arrow-head outline
 * rotated by a given angle, and DrawAxisMarker draws the same outline unrotated in the X–Z plane.
 * Each of the three returns a new Scene2D, and every point reaches the scene through
 * ProjectIsometric, either directly or through a DrawLine overload; no state is shared.
 */
using System;
using CI.Geometry3D;
using CI.SceneDrw2D;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
  public static partial class ReinfSectionResultsPresenter3D
  {
    static Scene2D DrawOrientedTriad(
      double xOrthoSize,
      Matrix44 camMat,
      Scene2D.Pen linesPen = null)
    {
      var drw = new Scene2D();
      // A quarter of xOrthoSize, used as the rectangle's half-extent; for example, xOrthoSize 8
      // gives hSize 2.
      var hSize = 1.0d / 2 * xOrthoSize / 2;
      var xLength = camMat.AxisX.DirectionX * xOrthoSize;
      var yLength = camMat.AxisX.DirectionY * xOrthoSize;
      // The rectangle's centre, placed xOrthoSize along the camera's X axis from the origin.
      var orig = new Point3D(xLength, yLength, camMat.AxisX.DirectionZ * xOrthoSize);

      // The half-extent vectors along the camera's Y axis (xW) and Z axis (yW) span the
      // rectangle's plane, so the rectangle faces along camera X.
      var xU = camMat.AxisY.DirectionX * hSize;
      var xV = camMat.AxisY.DirectionY * hSize;
      var xW = new Point3D(xU, xV, camMat.AxisY.DirectionZ * hSize);

      var yU = camMat.AxisZ.DirectionX * hSize;
      var yV = camMat.AxisZ.DirectionY * hSize;
      var yW = new Point3D(yU, yV, camMat.AxisZ.DirectionZ * hSize);

      // These four lines join the corners orig±xW±yW in the order ++, +−, −−, −+ and back, closing
      // the rectangle.
      _ = drw.AddLine(
        ProjectIsometric(orig.X + xW.X + yW.X, orig.Y + xW.Y + yW.Y, orig.Z + xW.Z + yW.Z),
        ProjectIsometric(orig.X + xW.X - yW.X, orig.Y + xW.Y - yW.Y, orig.Z + xW.Z - yW.Z),
        linesPen, null);

      _ = drw.AddLine(
        ProjectIsometric(orig.X + xW.X - yW.X, orig.Y + xW.Y - yW.Y, orig.Z + xW.Z - yW.Z),
        ProjectIsometric(orig.X - xW.X - yW.X, orig.Y - xW.Y - yW.Y, orig.Z - xW.Z - yW.Z),
        linesPen, null);

      _ = drw.AddLine(
        ProjectIsometric(orig.X - xW.X - yW.X, orig.Y - xW.Y - yW.Y, orig.Z - xW.Z - yW.Z),
        ProjectIsometric(orig.X - xW.X + yW.X, orig.Y - xW.Y + yW.Y, orig.Z - xW.Z + yW.Z),
        linesPen, null);

      _ = drw.AddLine(
        ProjectIsometric(orig.X - xW.X + yW.X, orig.Y - xW.Y + yW.Y, orig.Z - xW.Z + yW.Z),
        ProjectIsometric(orig.X + xW.X + yW.X, orig.Y + xW.Y + yW.Y, orig.Z + xW.Z + yW.Z),
        linesPen, null);

      // These four lines join each corner to the origin, so the pyramid's tip sits at (0,0,0).
      _ = drw.AddLine(
        ProjectIsometric(orig.X + xW.X + yW.X, orig.Y + xW.Y + yW.Y, orig.Z + xW.Z + yW.Z),
        ProjectIsometric(0, 0, 0),
        linesPen, null);

      _ = drw.AddLine(
        ProjectIsometric(orig.X + xW.X - yW.X, orig.Y + xW.Y - yW.Y, orig.Z + xW.Z - yW.Z),
        ProjectIsometric(0, 0, 0),
        linesPen, null);

      _ = drw.AddLine(
        ProjectIsometric(orig.X - xW.X - yW.X, orig.Y - xW.Y - yW.Y, orig.Z - xW.Z - yW.Z),
        ProjectIsometric(0, 0, 0),
        linesPen, null);

      _ = drw.AddLine(
        ProjectIsometric(orig.X - xW.X + yW.X, orig.Y - xW.Y + yW.Y, orig.Z - xW.Z + yW.Z),
        ProjectIsometric(0, 0, 0),
        linesPen, null);

      return drw;
    }

    static Scene2D DrawSectionMarker(
      double xOrthoSize,
      double transSpec,
      Scene2D.Pen linesPen = null)
    {
      var drw = new Scene2D();
      // The base width is 0.6 of the length; for example, xOrthoSize 10 gives a base from y −3 to
      // 3 at x −10.
      var yLen = 0.6 * xOrthoSize;

      // transSpec is in degrees and is applied by RotatePoint to every non-origin point.
      DrawLine(
        new Point(), RotatePoint(-xOrthoSize, -yLen / 2, transSpec), drw, linesPen);

      DrawLine(
        new Point(), RotatePoint(-xOrthoSize, yLen / 2, transSpec), drw, linesPen);

      DrawLine(
        new Point(), RotatePoint(-xOrthoSize, 0, transSpec), drw, linesPen);

      DrawLine(
        RotatePoint(-xOrthoSize, -yLen / 2, transSpec), RotatePoint(-xOrthoSize, yLen / 2, transSpec), drw, linesPen);

      return drw;
    }

    static Scene2D DrawAxisMarker(
      double xOrthoSize,
      Scene2D.Pen linesPen = null)
    {
      var drw = new Scene2D();
      var yLen = 0.6 * xOrthoSize;

      // Uses the same outline as DrawSectionMarker, but laid in the X–Z plane at y 0 with no
      // rotation.
      DrawLine(
        new Point3D(), new Point3D(-xOrthoSize, 0, -yLen / 2), drw, linesPen);

      DrawLine(
        new Point3D(), new Point3D(-xOrthoSize, 0, yLen / 2), drw, linesPen);

      DrawLine(
        new Point3D(), new Point3D(-xOrthoSize, 0, 0), drw, linesPen);

      DrawLine(
        new Point3D(-xOrthoSize, 0, -yLen / 2), new Point3D(-xOrthoSize, 0, yLen / 2), drw, linesPen);

      return drw;
    }

        /// <summary>
        /// The 2D point (a.X, a.Y) is treated as the 3D point (0, a.X, a.Y), so planar markers lie
        /// in the Y–Z plane before projection.
        /// </summary>
        private static void DrawLine(Point a, Point b, Scene2D scene, Scene2D.Pen pen = null)
        {
            var line3D1 = scene.AddLine(ProjectIsometric(0, a.X, a.Y),
              ProjectIsometric(0, b.X, b.Y), pen, null);
        }

        private static void DrawLine(Point3D a, Point3D b, Scene2D scene, Scene2D.Pen pen = null)
        {
            var line3D1 = scene.AddLine(ProjectIsometric(a.X, a.Y, a.Z),
              ProjectIsometric(b.X, b.Y, b.Z), pen, null);
        }

        private static Point ProjectIsometric(double x, double y, double z)
        {
            // Screen X mixes x and y through the two angles, and z is added straight to screen Y;
            // for example, (0,0,1) maps to (0,1).
            return new Point(- x * Math.Cos(IsometricAngleX()) + y * Math.Cos(IsometricAngleY()),
                x * Math.Sin(IsometricAngleX()) + y * Math.Sin(IsometricAngleY()) + z);
        }

        private static double IsometricAngleX()
        {
            return 0.3490658503988659;
        }

        private static double IsometricAngleY()
        {
            return 0.3490658503988659;
        }

        private static Point RotatePoint(double x, double y, double degree)
        {
            // The degrees are converted to radians inline. At 0 degrees this returns (x, −y), and
            // at 90 degrees it returns (y, x).
            return new Point(x * Math.Cos(Math.PI / 180.0 * degree) + y * Math.Sin(Math.PI / 180.0 * degree),
                x * Math.Sin(Math.PI / 180.0 * degree) - y * Math.Cos(Math.PI / 180.0 * degree));
        }
  }
}
