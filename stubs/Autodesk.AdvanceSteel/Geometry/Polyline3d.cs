// Stand-in for Advance Steel's Geometry polylines and vertex data (host API, not served): plain lists of points
// with per-vertex arc/bulge information.
using System.Collections.Generic;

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
        public int VertexCount => Vertices.Length;
        public VertexInfo[] VertexInformation => VertexInfo;
        public Point3d[] GetVertices() => Vertices;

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

        /// <summary>The vector from the chord's middle to the arc's middle between two vertices (zero for a straight edge).</summary>
        public Vector3d GetBulgeVector(Point3d from, Point3d to)
        {
            var mid = new Point3d((from.x + to.x) / 2, (from.y + to.y) / 2, (from.z + to.z) / 2);
            if (Type == VertexInfoType.kBulge || Type == VertexInfoType.kArc)
            {
                var half = (to - from).GetLength() / 2;
                var normal = Normal.CrossProduct(to - from).Normalize();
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

    public class Line3d
    {
        public Line3d() { }
        public Line3d(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
        public Point3d StartPoint { get; set; } = new Point3d();
        public Point3d EndPoint { get; set; } = new Point3d();
        public Point3d MiddlePoint => new Point3d((StartPoint.x + EndPoint.x) / 2, (StartPoint.y + EndPoint.y) / 2, (StartPoint.z + EndPoint.z) / 2);
    }
}
