// Stand-in for Tekla Structures' BentPlate (host API, not served): a plate made of polygon legs and the
// cylindrical bends between them, kept as a list of geometry sections.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class BentPlate : Part
    {
        public double Thickness { get; set; }
        public ConnectiveGeometry Geometry { get; set; } = new ConnectiveGeometry();

        internal override Point[] ReferencePoints() =>
            Geometry.Nodes.OfType<PolygonNode>().SelectMany(n => n.Contour.ContourPoints.Cast<Point>()).ToArray();
    }

    public class ConnectiveGeometry
    {
        internal readonly List<GeometryNode> Nodes = new List<GeometryNode>();
        public void Add(GeometryNode node) => Nodes.Add(node);
        public GeometrySectionEnumerator GetGeometryEnumerator() => new GeometrySectionEnumerator(Nodes);
        public IEnumerable<GeometrySection> GetGeometryLegSections() => Nodes.Select((n, i) => new GeometrySection(n, i)).Where(s => s.Node is PolygonNode);
    }

    public abstract class GeometryNode { }

    public class PolygonNode : GeometryNode
    {
        public PolygonNode(Contour contour) { Contour = contour; }
        public Contour Contour { get; }
    }

    public class CylindricalSurfaceNode : GeometryNode
    {
        public CylindricalSurfaceNode(CylindricalSurface surface) { Surface = surface; }
        public CylindricalSurface Surface { get; }
    }

    public class CylindricalSurface
    {
        public double Radius { get; set; }
        public Vector EndFaceNormal1 { get; set; } = new Vector();
        public LineSegment SideBoundary1 { get; set; } = new LineSegment();
        public LineSegment SideBoundary2 { get; set; } = new LineSegment();
    }

    public class GeometrySection
    {
        internal GeometrySection(GeometryNode node, int index) { Node = node; Index = index; }
        public GeometryNode Node { get; }
        public GeometryNode GeometryNode => Node;
        public int Index { get; }
    }

    public class GeometrySectionEnumerator : IEnumerator
    {
        private readonly List<GeometryNode> nodes;
        private int index = -1;
        internal GeometrySectionEnumerator(List<GeometryNode> nodes) { this.nodes = nodes; }
        public GeometrySection Current => index >= 0 && index < nodes.Count ? new GeometrySection(nodes[index], index) : null;
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++index < nodes.Count;
        public void Reset() => index = -1;
    }
}
