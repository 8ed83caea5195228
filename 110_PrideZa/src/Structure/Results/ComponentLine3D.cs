/*
 * Copies or interpolates a cross-section polyline and gives every new vertex a fresh id. Each
 * public Clone or Interpolate overload only picks a point function and hands it to a private
 * worker. The function either copies the point or maps it through the matrix's TransformToGCS. The
 * worker builds the vertex list, records old-to-new vertex ids in the caller's nodeMap and
 * advances the shared nextID counter. It then rebuilds the optional base polyline segment by
 * segment. Callers pass the same nextID and nodeMap across many lines, so ids stay unique across
 * the whole section.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.DataModel;
using System.Windows;

namespace PrideZa.Structure.Results
{
    public class ComponentLine3D
    {
        /// <summary>
        /// The given lists are stored as they are; the constructor does not copy them.
        /// </summary>
        public ComponentLine3D(IList<IPoint3D> line, IPolyLine3D baseLine, IList<int> edgeVertices)
        {
            Line = line;
            BaseLine = baseLine;
            EdgeVertices = edgeVertices;
        }
		// line geometry
		public IList<IPoint3D> Line { get; }

		public IPolyLine3D BaseLine { get; }

		public IList<int> EdgeVertices { get; }

        public ComponentLine3D Clone(ref int nextID, IDictionary<int, int> nodeMap)
        {
            return Clone(p => { return new Point3D(p); }, ref nextID, nodeMap);
        }

        public ComponentLine3D Clone(IMatrix44 matrix, ref int nextID, IDictionary<int, int> nodeMap)
        {            
            return Clone(p => { return matrix.TransformToGCS(p); }, ref nextID, nodeMap);           
        }

        /// <summary>
        /// Caches clonePoint results per source point in points, so a source point the dictionary
        /// has already seen yields the same new object instead of a second copy.
        /// </summary>
        private static IPoint3D TransformPoint(ClonePoint clonePoint, IPoint3D pp, IDictionary<IPoint3D, IPoint3D> points)
        {
            if (!points.TryGetValue(pp, out var np))
            {
                np = clonePoint.Invoke(pp);
                points.Add(pp, np);
            }

            return np;
        }

        private delegate IPoint3D ClonePoint(IPoint3D value);

        /// <summary>
        /// Every Line point must implement IModelItem, because ids are read and written through
        /// that cast. With nextID 100 and a three-point open line, the new ids are 100, 101 and
        /// 102, and nextID returns as 103. nodeMap.Add throws if a source vertex id is already
        /// present.
        /// </summary>
        private ComponentLine3D Clone(ClonePoint clonePoint, ref int nextID, IDictionary<int, int> nodeMap) 
        {           
            IList<IPoint3D> line = new List<IPoint3D>();
            for (int i = 0; i < Line.Count; i++)
            {
                // repeting of points, where the profile is closed
                if  (i == Line.Count-1 && Line[i] == Line[0])
                {
                    // The last point is the same object as the first, because == on interface
                    // types compares references. The clone reuses its own first point, which keeps
                    // the ring closed without spending an id or adding a duplicate nodeMap key.
                    line.Add(line[0]);
                }
                else
                {
                    var curVertex = Line[i];
                    var newVertex = clonePoint(curVertex);
                    (newVertex as IModelItem).Id = nextID++;
                    nodeMap.Add((curVertex as IModelItem).Id, (newVertex as IModelItem).Id);
                    line.Add(newVertex);
                }
            }

            // Base line points get no ids and are not entered in nodeMap.
            IPolyLine3D baseLine = (this.BaseLine == null) ? null : new PolyLine3D();
            if (this.BaseLine != null)
            {
                // This point cache is shared by the segments of this base line only.
                IDictionary<IPoint3D, IPoint3D> dict = new Dictionary<IPoint3D, IPoint3D>();
                foreach (var seg in this.BaseLine.Segments)
                {
                    var newSegment = seg.CloneSegment();

                    newSegment.StartPoint = TransformPoint(clonePoint, seg.StartPoint, dict);
                    newSegment.EndPoint = TransformPoint(clonePoint, seg.EndPoint, dict);
                    if (seg is IArcSegment3D seg1)
                    {
                        (newSegment as IArcSegment3D).IntermedPoint = TransformPoint(clonePoint, seg1.IntermedPoint, dict);
                    }

                    baseLine.Add(newSegment);
                }
            }

            // Edge vertex indices are copied into a new list, so the clone does not share the
            // source's list.
            return new ComponentLine3D(line, baseLine, EdgeVertices == null ? null : EdgeVertices.ToList());
        }

        public static ComponentLine3D Interpolate(ComponentLine3D componentLine1, ComponentLine3D componentLine2, double relPosition, ref int nextID, IDictionary<int, int> nodeMap)
        {
            return Interpolate(p => { return new Point3D(p); }, componentLine1, componentLine2, relPosition, ref nextID, nodeMap);
        }

        public static ComponentLine3D Interpolate(ComponentLine3D componentLine1, ComponentLine3D componentLine2, double relPosition, IMatrix44 matrix, ref int nextID, IDictionary<int, int> nodeMap)
        {
            return Interpolate(p => { return matrix.TransformToGCS(p); }, componentLine1, componentLine2, relPosition, ref nextID, nodeMap);
        }

        /// <summary>
        /// Each vertex is interpolated linearly as p1 + (p2 - p1) * relPosition and then passed
        /// through clonePoint. For p1 (0,0,0), p2 (10,0,0) and 0.25 the result is (2.5,0,0). Points
        /// pair up by index, so componentLine2 needs at least as many points as componentLine1.
        /// When componentLine1 has a base line, componentLine2 needs at least as many segments.
        /// </summary>
        private static ComponentLine3D Interpolate(ClonePoint clonePoint, ComponentLine3D componentLine1, ComponentLine3D componentLine2, double relPosition, ref int nextID, IDictionary<int, int> nodeMap)
        {
            if (GALVENO.Extension.IsZero(relPosition))
            {
                // At either end the whole line is cloned, so nodeMap keys then come from that
                // line's vertices; in between they always come from componentLine1.
                return componentLine1.Clone(clonePoint, ref nextID, nodeMap);
            }
            if (GALVENO.Extension.IsEqual(relPosition, 1))
            {
                return componentLine2.Clone(clonePoint, ref nextID, nodeMap);
            }

            IList<IPoint3D> line = new List<IPoint3D>();
            for (int i = 0; i < componentLine1.Line.Count; i++)
            {
                // repeting of points, where the profile is closed
                if (i == componentLine1.Line.Count - 1 && componentLine1.Line[i] == componentLine1.Line[0])
                {
                    // Whether the ring is closed is judged from componentLine1 alone, and the
                    // repeated end reuses the first interpolated point.
                    line.Add(line[0]);
                }
                else
                {
                    var curVertex = componentLine1.Line[i];
                    var newVertex = clonePoint(GeomOperation.Add(componentLine1.Line[i], GeomOperation.Subtract(componentLine2.Line[i], componentLine1.Line[i]) * relPosition));
                    (newVertex as IModelItem).Id = nextID++;
                    nodeMap.Add((curVertex as IModelItem).Id, (newVertex as IModelItem).Id);
                    line.Add(newVertex);
                }
            }

            IPolyLine3D baseLine = (componentLine1.BaseLine == null) ? null : new PolyLine3D();
            if (componentLine1.BaseLine != null)
            {
                IDictionary<IPoint3D, IPoint3D> dict = new Dictionary<IPoint3D, IPoint3D>();
                for (int i = 0; i < componentLine1.BaseLine.Count; i++)
                {
                    var seg1 = componentLine1.BaseLine[i];
                    var seg2 = componentLine2.BaseLine[i];
                    var newSegment = seg1.CloneSegment();

                    newSegment.StartPoint = TransformPoint(clonePoint, GeomOperation.Add(seg1.StartPoint, GeomOperation.Subtract(seg2.StartPoint, seg1.StartPoint) * relPosition), dict);
                    newSegment.EndPoint = TransformPoint(clonePoint, GeomOperation.Add(seg1.EndPoint, GeomOperation.Subtract(seg2.EndPoint, seg1.EndPoint) * relPosition), dict);
                    // An arc's intermediate point is interpolated only when both paired segments
                    // are arcs; otherwise it stays as CloneSegment left it.
                    if (seg1 is IArcSegment3D segArc1)
                    {
                        if (seg2 is IArcSegment3D segArc2)
                        {
                            (newSegment as IArcSegment3D).IntermedPoint = TransformPoint(clonePoint, GeomOperation.Add(segArc1.IntermedPoint, GeomOperation.Subtract(segArc2.IntermedPoint, segArc1.IntermedPoint) * relPosition), dict);
                        }
                    }

                    baseLine.Add(newSegment);
                }
            }

            // Edge vertices are taken from componentLine1 only.
            return new ComponentLine3D(line, baseLine, componentLine1.EdgeVertices == null ? null : componentLine1.EdgeVertices.ToList());
        }
    }
}
