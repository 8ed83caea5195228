/*
 * Indexes the nodes of a 2D region by exact point and by boundary segment, then answers which
 * nodes lie on a segment or polyline. Callers fill both indices with AddNode and AddSegmentNodes
 * before querying. A query takes a segment's stored nodes and adds the nodes found at its two end
 * points. A segment carries only its end point, so its start is taken from the previous segment
 * while walking a boundary.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows; // Point

namespace Singletons
{
    internal class NodeLookup
    {
        /// <summary>
        /// Keys are exact Point values with no tolerance, so a lookup matches only coordinates
        /// identical to those that were added.
        /// </summary>
        private readonly IDictionary<Point, Node> m_PointToNodeIndex;
        private readonly IDictionary<ISegment2D, IList<Node>> m_Segment2DToNodeIndex;
        private readonly IRegion2D m_Region;

        public NodeLookup(IRegion2D mRegion2D)
        {
            this.m_Region = mRegion2D;
            this.m_PointToNodeIndex = new Dictionary<Point, Node>();
            this.m_Segment2DToNodeIndex = new Dictionary<ISegment2D, IList<Node>>();
        }

        internal IRegion2D Region => m_Region;

        internal void AddNode(Point point, Node node)
        {
            // Dictionary.Add throws on a point that is already present, so each point maps to one
            // node.
            this.m_PointToNodeIndex.Add(point, node);
        }

        internal void AddSegmentNodes(ISegment2D segment, IList<Node> nodes)
        {
            this.m_Segment2DToNodeIndex.Add(segment, nodes);
        }

        /// <summary>
        /// Returns null when no node was added at exactly this point; AddNodeToNodes relies on that
        /// to skip missing end nodes.
        /// </summary>
        internal Node FindNode(Point point)
        {
            Node outNode;
            bool retVal = m_PointToNodeIndex.TryGetValue(point, out outNode);
            return outNode;
        }

        internal IList<Node> GetNodesOnSegment(ISegment2D segment)
        {
            ISegment2D curve = segment;
            List<Node> retVal = new List<Node>();
            IList<Node> tempOut;
            // Stored nodes come first, and the end-point nodes are appended after them.
            if (this.m_Segment2DToNodeIndex.TryGetValue(segment, out tempOut)) // Segment actualy has been found
            {
                retVal.AddRange(tempOut);
            }
            // Walks the outer boundary and then each inner boundary, comparing segments by
            // reference. The first match adds its start and end nodes and returns. A segment on no
            // boundary yields only its stored nodes.
            IdaComPoint2D fromPt = Region.OuterBoundary.StartPoint;
            foreach (ISegment2D seg in Region.OuterBoundary.Segments)
            {
                if (seg == segment)
                {
                    AddNodeToNodes(seg, fromPt.ToPoint(), retVal);
                    return retVal;
                }
                fromPt = seg.EndPoint;
            }
            if (Region.InnerBoundaries != null)
            {
                foreach (IPolyLine2D pl in Region.InnerBoundaries)
                {
                    fromPt = pl.StartPoint;
                    foreach (ISegment2D seg in pl.Segments)
                    {
                        if (seg == curve)
                        {
                            AddNodeToNodes(seg, fromPt.ToPoint(), retVal);
                            return retVal;
                        }

                        fromPt = seg.EndPoint;
                    }
                }
            }

            return retVal;
        }

        internal IList<Node> GetNodesOnPolyLine(IPolyLine2D segment)
        {
            List<Node> retVal = new List<Node>();
            // The chain starts at the start point of the polyline passed in, so the first start
            // node is looked up there.
            IdaComPoint2D prevPt = segment.StartPoint;
            foreach (ISegment2D currentSegment in segment.Segments)
            {
                IList<Node> tempOut;
                if (this.m_Segment2DToNodeIndex.TryGetValue(currentSegment, out tempOut))
                {
                    retVal.AddRange(tempOut);
                }
                // Because duplicates are skipped, the vertex shared by consecutive segments
                // appears once, as the first segment's end node.
                AddNodeToNodes(currentSegment, prevPt.ToPoint(), retVal);
                prevPt = currentSegment.EndPoint;
            }
            return retVal;
        }

        /// <summary>
        /// Gives the shortest and longest 3D distance between consecutive stored nodes of any
        /// segment. For example, nodes spaced 1 and 3 apart give (1, 3). If no segment holds two
        /// nodes, it returns (double.MaxValue, double.MinValue).
        /// </summary>
        internal Tuple<double, double> GetLengthRange()
        {
            double min = double.MaxValue;
            double max = Double.MinValue;

            foreach (System.Collections.Generic.KeyValuePair<ISegment2D, IList<Node>> keyValue in m_Segment2DToNodeIndex)
            {
                IList<Node> n1 = keyValue.Value;
                if (n1.Count > 0)
                {
                    Node prevN = n1[0];
                    for (int i = 1; i < n1.Count; i++)
                    {
                        Node nextN = n1[i];
                        double length = prevN.GetDistance3D(nextN);
                        min = Math.Min(min, length);
                        max = Math.Max(max, length);
                        prevN = nextN;
                    }
                }
            }
            return Tuple.Create(min, max);
        }

        /// <summary>
        /// Adds the start node and then the end node, each only if it exists and is not already in
        /// the list.
        /// </summary>
        private void AddNodeToNodes(ISegment2D segment, Point point, IList<Node> nodes)
        {
            var node = this.FindNode(point);
            if (node != null)
            {
                if (!nodes.Contains(node))
                {
                    nodes.Add(node);
                }
            }
            node = this.FindNode((segment.EndPoint as IdaComPoint2D).ToPoint());
            if (node != null)
            {
                if (!nodes.Contains(node))
                {
                    nodes.Add(node);
                }
            }
        }
    }
}
