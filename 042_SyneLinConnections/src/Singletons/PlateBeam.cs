/*
 * Wraps one or more plates as a connected beam with a reference line and a 4x4 local frame. When
 * no line is given, one is derived from the plate outline's bounding rectangle in the plate's
 * local system, running through its middle along the longer side. The frame takes its origin and
 * first axis from the line's first segment and its third axis from the first plate's plane normal.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Singletons;

#pragma warning disable 1591

internal sealed class PlateBeam : ConnectedBeam
{
    internal PlateBeam(SyneLin.Connections.Model.IPlate plate0, CI.Geometry3D.IPolyLine3D pl = null) : base(null)
    {
        this.Plates.Add(1, plate0);

        if (pl == null)
        {
            pl = CreateLine(plate0);
        }

        Line = pl;

        ModelTransformation = CreateTransformation(plate0, pl);
    }

    internal PlateBeam(IEnumerable<SyneLin.Connections.Model.IPlate> plates, CI.Geometry3D.IPolyLine3D pl)
        : base(null)
    {
        int i = 0;
        foreach (IPlate p in plates)
        {
            // Pre-increment makes the plate keys start at 1, matching the single-plate
            // constructor.
            this.Plates.Add(++i, p);
        }

        Line = pl;

        // Only the first plate orients the frame; an empty sequence makes First throw.
        ModelTransformation = CreateTransformation(plates.First(), pl);
    }

    private static CI.Geometry3D.IPolyLine3D CreateLine(SyneLin.Connections.Model.IPlate plate)
    {
        Rect bb = GeomOperation.TransformToLCS(plate.Region.Outline, plate.LCS).GetBoundingRect();

        Point p0;
        Point p1;
        // For a box 2 wide and 10 tall, the line joins the midpoints of the top and bottom edges,
        // so it runs along the 10 side.
        if (bb.Width < bb.Height)
        {
            p0 = bb.TopLeft + ((bb.TopRight - bb.TopLeft) / 2D);
            p1 = bb.BottomLeft + ((bb.BottomRight - bb.BottomLeft) / 2D);
        }
        else
        {
            p0 = bb.TopLeft + ((bb.BottomLeft - bb.TopLeft) / 2D);
            p1 = bb.TopRight + ((bb.BottomRight - bb.TopRight) / 2D);
        }

        IPoint3D start = plate.LCS.TransformToGCS(new Point3D(p0.X, p0.Y, 0d));
        IPoint3D end = plate.LCS.TransformToGCS(new Point3D(p1.X, p1.Y, 0d));

        PolyLine3D line = new PolyLine3D();

        line.Add(new LineSegment3D(start, end));

        return line;
    }

    /// <summary>
    /// Returns matrix 4x4 for given plate and line
    /// </summary>
    /// <param name="pl">Plate</param>
    /// <param name="polyLine">PolyLine</param>
    /// <returns>Matrix 4x4</returns>
    private static CI.Geometry3D.IMatrix44 CreateTransformation(SyneLin.Connections.Model.IPlate pl, CI.Geometry3D.IPolyLine3D polyLine)
    {
        Vector3D l0 = GeomOperation.Subtract(polyLine[0].EndPoint, polyLine[0].StartPoint).Normalize;

        Vector3D l1 = new Vector3D(pl.Plane.Normal).Normalize;

        Vector3D l2 = (l1 * l0).Normalize;

        // The frame origin is the start of the first segment only, so later segments of a
        // multi-segment line do not affect it.
        return new Matrix44(polyLine[0].StartPoint, l0, l2, l1);
    }
}
