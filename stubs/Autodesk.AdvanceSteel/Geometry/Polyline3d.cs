// Stand-in for Advance Steel's Geometry polylines and vertex data (host API, not served): plain lists of points
// with per-vertex arc/bulge information.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AdvanceSteel.Geometry
{
    public class Polyline3d
    {
        public Polyline3d() { }
        public Polyline3d(Point3d[] vertices, VertexInfo[] vertexInfo, bool closed, bool isNormal)
        {
            Vertices = vertices; VertexInfo = vertexInfo ?? new VertexInfo[vertices.Length]; IsClosed = closed;
        }

        public Point3d[] Vertices { get; set; } = new Point3d[0];
        public VertexInfo[] VertexInfo { get; set; } = new VertexInfo[0];
        public bool IsClosed { get; set; }
        public VertexInfo[] VertexInformation => VertexInfo;

        /// <summary>Adds a vertex at the end (a straight edge to it).</summary>
        public void Append(Point3d point)
        {
            var vertices = new List<Point3d>(Vertices) { point };
            var info = new List<VertexInfo>(VertexInfo) { null };
            Vertices = vertices.ToArray(); VertexInfo = info.ToArray();
        }

        /// <summary>Moves every vertex (and arc centre) by the transform.</summary>
        public void TransformBy(Matrix3d transform)
        {
            Vertices = Vertices.Select(p => transform.Transform(p)).ToArray();
            foreach (var info in VertexInfo.Where(i => i != null)) { info.Center = transform.Transform(info.Center); info.Normal = transform.Transform(info.Normal); }
        }

        public void GetVertexAt(int index, out Point3d vertex) => vertex = new Point3d(Vertices[index]);

        /// <summary>The same vertices, in order, within the tolerance.</summary>
        public bool IsEqualTo(Polyline3d other, Tol tolerance) =>
            other != null && other.Vertices.Length == Vertices.Length && IsClosed == other.IsClosed &&
            Vertices.Zip(other.Vertices, (a, b) => a.DistanceTo(b) <= tolerance.EqualPoint).All(e => e);

        /// <summary>Every vertex of the other outline lies inside this closed outline or on it (both taken in this outline's plane).</summary>
        public bool IsInside(Polyline3d other)
        {
            if (Vertices.Length < 3 || other == null) return false;
            var normal = new Vector3d();
            for (int i = 0; i < Vertices.Length; i++)
            {
                var a = Vertices[i]; var b = Vertices[(i + 1) % Vertices.Length];
                normal = normal + new Vector3d((a.y - b.y) * (a.z + b.z), (a.z - b.z) * (a.x + b.x), (a.x - b.x) * (a.y + b.y));
            }
            // the plane's dominant axis is dropped: the outline is seen in the other two
            int drop = Math.Abs(normal.x) >= Math.Abs(normal.y) && Math.Abs(normal.x) >= Math.Abs(normal.z) ? 0 : Math.Abs(normal.y) >= Math.Abs(normal.z) ? 1 : 2;
            Func<Point3d, (double u, double v)> flat = p => drop == 0 ? (p.y, p.z) : drop == 1 ? (p.z, p.x) : (p.x, p.y);
            var polygon = Vertices.Select(flat).ToArray();
            return other.Vertices.All(p => InsideOrOn(polygon, flat(p)));
        }

        private static bool InsideOrOn((double u, double v)[] polygon, (double u, double v) p)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                var a = polygon[i]; var b = polygon[j];
                double cross = (b.u - a.u) * (p.v - a.v) - (b.v - a.v) * (p.u - a.u);
                if (Math.Abs(cross) < 1e-9 && p.u >= Math.Min(a.u, b.u) - 1e-9 && p.u <= Math.Max(a.u, b.u) + 1e-9 && p.v >= Math.Min(a.v, b.v) - 1e-9 && p.v <= Math.Max(a.v, b.v) + 1e-9) return true;
                if ((a.v > p.v) != (b.v > p.v) && p.u < (b.u - a.u) * (p.v - a.v) / (b.v - a.v) + a.u) inside = !inside;
            }
            return inside;
        }

        /// <summary>A closed outline of one vertex whose vertex info is an arc: a full circle.</summary>
        public bool IsCircle => IsClosed && Vertices.Length == 1 && VertexInfo.Length == 1 && VertexInfo[0]?.Type == Autodesk.AdvanceSteel.Geometry.VertexInfo.VertexInfoType.kArc;
    }

    public class VertexInfo
    {
        public VertexInfoType Type { get; set; }
        public Point3d Center { get; set; } = new Point3d();
        public double Radius { get; set; }
        public Vector3d Normal { get; set; } = new Vector3d(0, 0, 1);
        public double Bulge { get; set; }

        /// <summary>
        /// The vector from the chord's middle to the arc's middle between two vertices (zero for a straight edge).
        /// A positive bulge turns counter-clockwise about the normal, so the arc's middle lies right of the chord.
        /// </summary>
        public Vector3d GetBulgeVector(Point3d from, Point3d to)
        {
            var mid = new Point3d((from.x + to.x) / 2, (from.y + to.y) / 2, (from.z + to.z) / 2);
            if (Type == VertexInfoType.kBulge || Type == VertexInfoType.kArc)
            {
                var half = (to - from).GetLength() / 2;
                var normal = (to - from).CrossProduct(Normal).Normalize();
                return normal * (Bulge * half);
            }
            return mid - mid;
        }

        // 0: a vertex whose type was not set
        public enum VertexInfoType { kArc = 1, kBulge, eChamfer }
    }

    public class Plane
    {
        public Plane() { }
        public Plane(Point3d point, Vector3d normal) { PointOnPlane = point; Normal = normal; }
        public Point3d PointOnPlane { get; set; } = new Point3d();
        public Vector3d Normal { get; set; } = new Vector3d(0, 0, 1);
    }

    /// <summary>The tolerances of a geometric comparison (points equal within EqualPoint).</summary>
    public class Tol
    {
        public Tol() { }
        public Tol(double equalPoint, double equalVector) { EqualPoint = equalPoint; EqualVector = equalVector; }
        public double EqualPoint { get; set; } = 1e-6;
        public double EqualVector { get; set; } = 1e-9;
    }

    /// <summary>A box given by its lowest and highest corners.</summary>
    public class Extents
    {
        public Extents(Point3d minPoint, Point3d maxPoint) { MinPoint = minPoint; MaxPoint = maxPoint; }
        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
        public Point3d Center => new Point3d((MinPoint.x + MaxPoint.x) / 2, (MinPoint.y + MaxPoint.y) / 2, (MinPoint.z + MaxPoint.z) / 2);
    }

    public class Line3d
    {
        public Line3d() { }
        public Line3d(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
        public Point3d StartPoint { get; set; } = new Point3d();
        public Point3d EndPoint { get; set; } = new Point3d();
    }
}
