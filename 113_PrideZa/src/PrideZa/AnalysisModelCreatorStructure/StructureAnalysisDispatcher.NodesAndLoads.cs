/*
 * Builds and updates the analysis model's nodes and loads. It checks nodes against single-point
 * constraints, tests whether a support leaves every direction free, builds local coordinate
 * systems for point supports, and reuses or creates nodes by position. It also shifts node
 * coordinates by imperfections or restores them, and places point loads on lines onto analysis
 * nodes. The shared analysisModel field and the coord2RId counter carry state between calls.
 * UpdateLoad builds its node-id map only after the first two load passes have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using CI.StructModelTools;
using GALVENO.Results;
using AnalysisModelCreator;
using SyneLin.Connections.Model;

namespace PrideZa.AnalysisModelCreatorStructure
{
	public partial class StructureAnalysisDispatcher 
	{
        /// <summary>
        /// Scans every single-point constraint and returns false at the first one whose NodeId
        /// equals the node's Id. It returns true when none match, including when the model has no
        /// constraints.
        /// </summary>
        private bool NodeAvailableForLink(IAnalysisModel analysisModel, Node nd)
        {

            foreach (ISinglePointConstraint singlePointConstraint in analysisModel.GetSinglePointConstraints())
            {
                if (singlePointConstraint.NodeId == nd.Id)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true only when all six components are Free: the first-hinge, second-hinge and
        /// cartwheel rotations and the z, y and x displacements. Any other value in any one of them
        /// gives false.
        /// </summary>
        private bool SuppFreeAll(ISupportGeneral supportGeneral)
        {
            if (supportGeneral.IsRotFixedFirstHinge == SupportTypeInDirrection.Free)
            {
                if (supportGeneral.IsRotFixedSecondHinge == SupportTypeInDirrection.Free)
                {
                    if (supportGeneral.IsRotFixedCartwheel == SupportTypeInDirrection.Free)
                    {
                        if (supportGeneral.IsDizFixed == SupportTypeInDirrection.Free)
                        {
                            if (supportGeneral.IsDiyFixed == SupportTypeInDirrection.Free)
                            {
                                if (supportGeneral.IsDixFixed == SupportTypeInDirrection.Free)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null when no support is attached, so callers must handle a missing coordinate
        /// system.
        /// </summary>
        private Cord2R CreateCoordSystem(IPoint3D geoPoint, IPointSupportNode pointSupport)
        {
            if (pointSupport.Support == null)
            {
                return null;
            }
            // The support's transform maps the global unit Z (0,0,1) and unit X (1,0,0) vectors,
            // and the results become the local Z and X directions at geoPoint.
            IMatrix44 matrix44 = pointSupport.GetTransform();
            IPoint3D item = Point3DExt.Construct(0.0, 0.0, 1.0);
            IPoint3D item2 = Point3DExt.Construct(1.0, 0.0, 0.0);
            item = matrix44.Xform(item);
            item2 = matrix44.Xform(item2);
            Cord2R cord2R = new Cord2R();
            cord2R.SetOrigin(geoPoint);
            cord2R.SetDirZ(item);
            cord2R.SetDirX(item2);
            // Each created system takes the current coord2RId and then increments it, so ids run
            // consecutively across calls, for example 5, 6, 7.
            cord2R.SetId(coord2RId);
            coord2RId++;
            return cord2R;
        }

        private Node AddNode(IPoint3D geoPoint, IList<Node> adnodes, IAnalysisModel analysisModel, ConnectionAnalysisDispatch connectionGenerator)
        {
            // Searching backwards, within a tolerance of 0.0001 on each coordinate, returns the
            // most recently added match when several cached nodes lie near the point.
            for (int num = adnodes.Count - 1; num >= 0; num--)
            {
                Node node = adnodes[num];
                if (node.IsEqual(geoPoint.GetX(), geoPoint.GetY(), geoPoint.GetZ(), 0.0001))
                {
                    return node;
                }
            }
            Node val = new Node();
            val.SetX(geoPoint.GetX());
            val.SetY(geoPoint.GetY());
            val.SetZ(geoPoint.GetZ());
            Node val2 = val;
            // The node returned by the connection generator, not necessarily val2, is cached and
            // returned, so a later call with the same point gets that same instance.
            Node node2 = connectionGenerator.AddNodeToModelAfterConnectionCreated(val2, analysisModel.GetNodes());
            adnodes.Add(node2);
            return node2;
        }

        /// <summary>
        /// With imperfections given, each node whose Id has a deformation vector is shifted by Dx,
        /// Dy and Dz. With imperfections null, coordinates are reset from originNodes, which must
        /// then be non-null. Nodes missing from the relevant dictionary keep their coordinates.
        /// </summary>
        public void UpdateImperfections(IDictionary<int, IPoint3D> originNodes,
            IDictionary<int, DeformationVector> imperfections, IAnalysisModel analysisModelGeomNonlinearity)
        {
            if (imperfections != null)
            {
                {

                    foreach (IPoint3D item in analysisModelGeomNonlinearity.GetNodes())
                    {
                        DeformationVector value;
                        // The shift adds to the current coordinates. A node at (1,0,0) with Dx
                        // 0.01 becomes (1.01,0,0), and a second call without restoring first gives
                        // (1.02,0,0).
                        if (imperfections.TryGetValue(((Point3D)item).Id, out value))
                        {
                            item.SetX(item.GetX() + value.Dx);
                            item.SetY(item.GetY() + value.Dy);
                            item.SetZ(item.GetZ() + value.Dz);
                        }
                    }
                }
            }
            else
            {
                foreach (IPoint3D node in analysisModelGeomNonlinearity.GetNodes())
                {
                    if (originNodes.TryGetValue(((Node)node).Id, out IPoint3D value))
                    {
                        node.SetX(value.GetX());
                        node.SetY(value.GetY());
                        node.SetZ(value.GetZ());
                    }
                }
            }
        }

        public void UpdateLoad(ILoadCase loadCase, IList<IMember2D> structMembers2D)
        {
            ConnectionAnalysisDispatch generator = new ConnectionAnalysisDispatch();
            IList<IMember2D> enumerable = structMembers2D;
            Func<IMember2D, int> keySelector = (IMember2D g) => g.Id;
            Func<IMember2D, IMember2D> elementSelector = (IMember2D g) => g;
            // ToDictionary throws if two members share an Id.
            Dictionary<int, IMember2D> structElems2D = enumerable.ToDictionary(keySelector, elementSelector);
            // Connection nodes are excluded before the load case is added and populated.
            analysisModel.Model.ExcludeConnectionNodes();
            SolverLoadCase val = new SolverLoadCase();
            // The solver load case always gets Id 1.
            val.SetId(1);
            analysisModel.Model.AddLoadCase(val);
            UpdateLoadStub(generator, val, loadCase.GetPointLoadsOnLine());
            UpdateLoadStub(generator, val, loadCase.GetSurfLoads());
            // The map is taken after the first two passes, so it holds the model's nodes at that
            // moment. Duplicate node Ids would make ToDictionary throw.
            IDictionary<int, IPoint3D> mapNodes = ((IEnumerable<IPoint3D>)analysisModel.GetNodes())
                .ToDictionary((IPoint3D b) => (b as Node).Id, (IPoint3D b) => b);
            UpdateLoadStub(generator, val, loadCase.GetPointLoadsOnLine(), mapNodes);
            UpdateLoadStubMember2D(generator, val, loadCase.GetPlatesLoads(), mapNodes);
        }

        /// <summary>
        /// Handles each enabled point load on a line. Loads are skipped when no connected beam or
        /// no 1D element is found for the segment at the load's length ratio.
        /// </summary>
        private void UpdateLoadStub(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase,
            IList<IPointLoadOnLine> pointLoadsOnLine, IDictionary<int, IPoint3D> mapNodes)
        {
            IEnumerator<IPointLoadOnLine> enumerator = pointLoadsOnLine.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    IPointLoadOnLine current = enumerator.Current;
                    if (current.IsDisabled())
                    {
                        continue;
                    }
                    SyneLin.Connections.Model.IConnectedBeam connectedBeam = GetIConAnalyticalBeam(current.GetLine());
                    ISegment3D iSegment3D =
                        current.GetLine().GetSegmentOnLengthRatio(current.GetPosition(),
                            out double _,
                            out int _);
                    IElement1D element = GetElement1DFromLoadLine(iSegment3D);
                    if (connectedBeam == null || element == null)
                        continue;

                    // When the transform is not a Matrix44, the cast gives null and the connected
                    // beam's transformation matrix is used instead.
                    Matrix44 matrix = StuctureExtractor.GetTransform(element, 0.01)
                        as Matrix44;

                    IPoint3D point = current.GetLine().GetPointOnLengthRatio(current.GetPosition());
                    IDictionary<int, IPoint3D> elemPoints = GetElemPoints(element, mapNodes);
                    Node result;
                    // The load point is matched first against the nodes of the element's
                    // finite-element pieces, and only then against every node in mapNodes. If
                    // neither lookup succeeds, the load is dropped.
                    if (TryGetOrDivide(elemPoints, point, out result))
                    {
                        AddLoad(result, analysisLoadCase,
                                matrix ?? connectedBeam.GetTransformationMatrix(), current);
                    }
                    else
                    {
                        Node value;
                        if (TryGetOrDivide(mapNodes, point, out value))
                        {
                            AddLoad(value, analysisLoadCase,
                                matrix ?? connectedBeam.GetTransformationMatrix(), current);
                        }
                    }
                }
            }
            finally
            {
                // The enumerator is disposed even if an exception is thrown, as a foreach loop
                // would do.
                if (enumerator != null)
                {
                    ((IDisposable)enumerator).Dispose();
                }
            }
        }

        /// <summary>
        /// Collects the distinct start and end node ids of the finite-element pieces mapped from
        /// elem, with their points taken from mapNodes. For example, pieces 1-2 and 2-3 give ids 1,
        /// 2 and 3.
        /// </summary>
        private IDictionary<int, IPoint3D> GetElemPoints(IElement1D elem, IDictionary<int, IPoint3D> mapNodes)
        {
            IDictionary<int, IPoint3D> nodes = new Dictionary<int, IPoint3D>();
            IList<IFemElement1D> list;
            if (!analysisModel.MapModel.TryGetIFEM1D(elem.Id, out list)) 
                    return nodes;
            foreach (IFemElement1D item in list)
            {
                if (!nodes.ContainsKey(item.StartNodeId))
                {
                    // The mapNodes indexer throws KeyNotFoundException if a piece's node id is
                    // absent from the map.
                    nodes.Add(item.StartNodeId, mapNodes[item.StartNodeId]);
                }
                if (!nodes.ContainsKey(item.EndNodeId))
                {
                    nodes.Add(item.EndNodeId, mapNodes[item.EndNodeId]);
                }
            }
            return nodes;
        }
    }
}
