using CI.Geometry3D;
using CI.SceneDrw2D;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
  public static partial class ReinfSectionResultsPresenter3D
  {
    /// <summary>
    /// Draws a four-sided pyramid whose apex sits at the origin and whose square base is centred on
    /// the camera X axis scaled by xOrthoSize, so the marker always points along the view
    /// direction.
    /// </summary>
    static Scene2D DrawOrientedTriad(
      double xOrthoSize,
      Matrix44 camMat,
      Scene2D.Pen linesPen = null)
    {
      var drw = new Scene2D();
      // Half-width of the base: a quarter of xOrthoSize, e.g. xOrthoSize 8 gives hSize 2 and a
      // base 4 wide.
      var hSize = 1.0d / 2 * xOrthoSize / 2;
      var xLength = camMat.AxisX.DirectionX * xOrthoSize;
      var yLength = camMat.AxisX.DirectionY * xOrthoSize;
      var orig = new Point3D(xLength, yLength, camMat.AxisX.DirectionZ * xOrthoSize);

      // Camera Y and Z axes span the base plane; using both keeps the base square and
      // perpendicular to the pyramid axis.
      var xU = camMat.AxisY.DirectionX * hSize;
      var xV = camMat.AxisY.DirectionY * hSize;
      var xW = new Point3D(xU, xV, camMat.AxisY.DirectionZ * hSize);

      var yU = camMat.AxisZ.DirectionX * hSize;
      var yV = camMat.AxisZ.DirectionY * hSize;
      var yW = new Point3D(yU, yV, camMat.AxisZ.DirectionZ * hSize);

      // The four base edges visit the corners in order (+,+), (+,-), (-,-), (-,+), closing back on
      // the first.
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

      // Each base corner is joined to the origin to form the pyramid sides.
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

    /// <summary>
    /// Arrowhead pointing at the origin, rotated in the drawing plane by transSpec.
    /// </summary>
    static Scene2D DrawSectionMarker(
      double xOrthoSize,
      double transSpec,
      Scene2D.Pen linesPen = null)
    {
      var drw = new Scene2D();
      // Head width is 0.6 of its length, e.g. xOrthoSize 10 gives a base 6 wide.
      var yLen = 0.6 * xOrthoSize;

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

    /// <summary>
    /// Same arrowhead as the section marker, but laid in the X-Z plane as 3D points instead of
    /// being rotated in 2D.
    /// </summary>
    static Scene2D DrawAxisMarker(
      double xOrthoSize,
      Scene2D.Pen linesPen = null)
    {
      var drw = new Scene2D();
      var yLen = 0.6 * xOrthoSize;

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
  }
}
