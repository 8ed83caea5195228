/*
 * Turns the bar elements of a design member into finite 1D elements in the shared analysisModel,
 * and ties their end nodes to supports and to coinciding master nodes. AddFemElements1D may first
 * swap each element's end points for a line from MastNodesElementLine. It then picks relative cut
 * positions from the load positions and a fixed division, and creates or reuses a node at each
 * cut. It links consecutive distinct nodes into elements and passes the end nodes to LinkSupport
 * and LinkBars. The other helpers adjust that model: LinkBars adds Rbe3 links, StubPoint projects
 * a linked slave node onto an element line, RemoveSpc drops constraints and SetPropertySupport
 * copies support codes into a constraint.
 */
using AnalysisModel;
using AnalysisModelCreator;
using GALVENO;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.AnalysisModelCreatorStructure
{
    public partial class StructureAnalysisDispatcher
    {

        private void AddFemElements1D(ConnectionAnalysisDispatch connectionGenerator, IDesignMemberInSubStructure designMember, IDictionary<int, Node> masterNodes, IList<IPointSupportNode> supports)
        {
            // Existing model nodes keyed by id, so MastNodesElementLine can look up mapped nodes.
            var gridToMapped = this.analysisModel.Nodes().ToDictionary(b => (b as Node).GetId(), b => b as Node);
            var createdNodes = new List<Node>();

            foreach (IMember1D member1D in designMember.DesignMember.Items)
            {
                // A member made of several elements gets 5 divisions per element, and a
                // single-element member gets 10.
                double nSegments = member1D.Elements1D.Count > 1 ? 5 : 10;

                foreach (var l in member1D.Elements1D)
                {
                    IList<IFemElement1D> internalElements;
                    // Elements are grouped per source element id, and the group list is created
                    // the first time that id is seen.
                    if (!this.analysisModel.ElementsByType().TryGetValue(l.Id, out internalElements))
                    {
                        internalElements = new List<IFemElement1D>();
                        this.analysisModel.ElementsByType().Add(l.Id, internalElements);
                    }

                    var s = l.Segment.StartPoint;
                    var e = l.Segment.EndPoint;
                    if (masterNodes != null)
                    {
                        Tuple<IPoint3D, IPoint3D> lineMapped = this.MastNodesElementLine(connectionGenerator, l, masterNodes, gridToMapped);
                        if (lineMapped != null)
                        {
                            // The mapped line may run the other way. Comparing unit directions of
                            // start minus end keeps the original orientation: if the directions
                            // differ, Item2 becomes the start.
                            var refV = s.SubtractPoint(e);
                            var reVn = refV.GetVersor();

                            refV = lineMapped.Item1.SubtractPoint(lineMapped.Item2);
                            var mapVn = refV.GetVersor();
                            if (reVn.EqualTo(mapVn, 0.0001))
                            {
                                s = lineMapped.Item1;
                                e = lineMapped.Item2;
                            }
                            else
                            {
                                s = lineMapped.Item2;
                                e= lineMapped.Item1;
                            }
                        }
                    }

                    ISegment3D lineToDivide = new LineSegment3D(s, e);

                    var eleLength = lineToDivide.PointsLength();
                    var segmentLength = l.Segment.PointsLength();
                    // Load positions are relative to the original segment, so they are rescaled to
                    // the possibly shorter mapped line. Positions 0 and 1 are then added so both
                    // ends always get a node.
                    var points = LoadRelPositionsShort(this.MemberLoadPositions(l, false), segmentLength, eleLength);
                    points.AddIfNotContains(0d);
                    points.AddIfNotContains(1d);

                    var stepF2 = 1d / nSegments;
                    // With nSegments = 10, this adds 0, 0.1, ..., 1.0. Values already present are
                    // not added twice.
                    for (var i = 0; i <= nSegments; i++)
                    {
                        var bx = i * stepF2;
                        points.AddIfNotContains(bx);
                    }

                    // Sorting puts the cut positions in order along the line, so neighbouring
                    // entries in nodes form each element.
                    points.BubbleSort(b => b);
                    var nodes = new List<Node>();

                    IPoint3D intersection = null;
                    foreach (var point in points)
                    {
                        // Only positions that PointAtTime accepts produce a node. AddOrGetNode may
                        // return a node that already exists, for example one shared with a
                        // neighbouring element.
                        if (lineToDivide.PointAtTime(point, out intersection))
                        {
                            var m = this.AddOrGetNode(intersection, createdNodes, analysisModel, connectionGenerator);
                            nodes.Add(m);
                        }
                    }

                    for (var i = 0; i < nodes.Count - 1; i++)
                    {
                        var intNode = nodes[i];
                        var intNode1 = nodes[i + 1];

                        // Two neighbouring positions can resolve to the same node. No zero-length
                        // element is created in that case.
                        if (intNode.GetId() != intNode1.GetId())
                        {
                            var femelement1D = FemElement1DFactory.CreateElement1DObject(FemElement1DType.DT__DATA_FEM_ELEMENT_1D_DATA);

                            internalElements.Add(femelement1D);

                            femelement1D.SetNode1(intNode.GetId());

                            femelement1D.SetNode2(intNode1.GetId());

                            var phty1DStowce = this.prepareElementPhysicalType(connectionGenerator, l.CrossSection, analysisModel);
                            femelement1D.SetPhysicalType(phty1DStowce.GetId());


                            femelement1D.SetPartIdentifier(connectionGenerator.PartIdentifier());
                            femelement1D.InspectionPoint = intNode.MidPoint(intNode1);

                            // The local system is built from the element and the possibly swapped
                            // end points, and only its AxisX direction is stored as the element's
                            // LCS direction.
                            var elemLCS = connectionGenerator.MutateMatrix(l, s, e);

                            femelement1D.SetLcsDirectionX(elemLCS.AxisX.DirectionX);
                            femelement1D.SetLcsDirectionY(elemLCS.AxisX.DirectionY);
                            femelement1D.SetLcsDirectionZ(elemLCS.AxisX.DirectionZ);

                            femelement1D.SetCrossSectionOrientation(elemLCS, l.CrossSection, this.analysisModel.Settings);

                            this.analysisModel.Get1dElements().Add(femelement1D);
                        }
                    }

                    var firstNode = nodes[0];
                    var lastNode = nodes[nodes.Count - 1];

                    // Each end node is offered both end points of the whole member, so a support
                    // at either member end is found whatever the orientation after swapping.
                    // LinkBars then ties the node to any coinciding master node.
                    if (firstNode != null)
                    {
                        this.LinkSupport(connectionGenerator, firstNode, member1D.Elements1D.FirstOrDefault().Segment.StartPoint, supports);
                        this.LinkSupport(connectionGenerator, firstNode, member1D.Elements1D.Last().Segment.EndPoint, supports);
                        LinkBars(connectionGenerator, masterNodes, firstNode, supports);
                    }

                    if (lastNode != null)
                    {
                        this.LinkSupport(connectionGenerator, lastNode, member1D.Elements1D.Last().Segment.EndPoint, supports);
                        this.LinkSupport(connectionGenerator, lastNode, member1D.Elements1D.FirstOrDefault().Segment.StartPoint, supports);
                        LinkBars(connectionGenerator, masterNodes, lastNode, supports);
                    }
                }
            }
        }


        /// <summary>
        /// Rescales relative positions from a length of structElemLenght to a length of
        /// shortElemLen, capped at 1, with duplicates skipped. For example, 0.5 on a 4 m element
        /// with a 3 m short element gives 2/3, and 0.9 gives 1.2, which is capped to 1.
        /// </summary>
        public static IList<double> LoadRelPositionsShort(IList<double> loadResPos, double structElemLenght, double shortElemLen)
        {
            var ret = new List<double>();
            foreach (var loadResPo in loadResPos)
            {
                var v = Math.Min(1d, (loadResPo * structElemLenght) / shortElemLen);
                ret.AddIfNotContains(v);
            }

            return ret;
        }

        private void LinkBars(
            ConnectionAnalysisDispatch connectionGenerator, IDictionary<int, Node> masterNodes,
            Node node, IList<IPointSupportNode> supports)
        {
            if (masterNodes != null)
            {
                // Every master node within 0.0001 of the node gets its own link, so several
                // coinciding master nodes each produce an Rbe3.
                foreach (var masterNode in masterNodes)
                {
                    if (node.EqualTo(masterNode.Value, 0.0001))
                    {
                        var rbe2 = AnalysisModelCreator.FemElementFactory.CreateRbe3Object();
                        rbe2.SetPartIdentifier(connectionGenerator.PartIdentifier());
                        rbe2.SetMasterIsSlaveAveraging(1);
                        rbe2.SetMasterAndSlaveNodes(false);
                        // The bar node is the master and the coinciding master node is the slave.
                        // StructureDependentOnMappedNode is then told about that slave id.
                        rbe2.SetMasterNode(node.GetId());
                        rbe2.SetSlaveNodes(masterNode.Value.GetId(), 1);
                        analysisModel.Rbe3s().Add(rbe2);

                        this.StructureDependentOnMappedNode(masterNode.Value.GetId());
                    }
                }
            }
        }

        private IPoint3D StubPoint(ConnectionAnalysisDispatch connectionGenerator, ISegment3D lineSegmentEcc,  IPoint3D nd0, Node masterNode, IDictionary<int, Node> mapedNodes, IMatrix44 elemLcs, IDictionary<int, Rbe2> rbed)
        {
            double t = 0;
            // A point is returned only when nd0 coincides with masterNode and masterNode has an
            // Rbe2 entry in rbed.
            if (nd0.EqualTo(masterNode, 0.0001))
            {
                Rbe2 rbe2 = default;

                if (rbed.TryGetValue(masterNode.GetId(), out rbe2))
                {
                    // Only the first slave node id of the Rbe2 is used.
                    var newNode = rbe2.GetSlaveNodes().FirstOrDefault();

                    Node nd1 = default;
                    if (mapedNodes.TryGetValue(newNode, out nd1))
                    {
                        // Zeroing local Y and Z projects the slave node onto the element's local x
                        // axis, and the result is converted back to global coordinates.
                        IPoint3D newMappedCoord = elemLcs.TransformToLCS(nd1);
                        newMappedCoord.Y = 0;
                        newMappedCoord.Z = 0;
                        var newPointCS = elemLcs.TransformToGCS(newMappedCoord);
                        // The projected point is returned only if it lies on the eccentric segment
                        // within the 0.0001 tolerances; the parameter t is not used. Every other
                        // case returns null.
                        if (lineSegmentEcc.PointAtTime(newPointCS, out t, 0.0001, 0.0001, false))
                        {
                            return newPointCS;
                        }
                    }
                }
            }

            return null;
        }

        private void RemoveSpc(int gridNode)
        {
            // Matching constraints are gathered first and removed afterwards, so the collection is
            // not changed while it is being enumerated. Every constraint whose id equals gridNode
            // is removed.
            var pointConstraintList = new List<ISinglePointConstraint>();
            foreach (var pointContraint3 in this.analysisModel.SinglePointConstraints())
            {
                if (pointContraint3.GetId() == gridNode)
                {
                    pointConstraintList.Add(pointContraint3);
                }
            }

            foreach (var supportPoint in pointConstraintList)
            {
                var isRemoved = this.analysisModel.SinglePointConstraints().Remove(supportPoint);
            }
        }

        private void SetPropertySupport(ISupportGeneral supportGeneral, SinglePointConstraint pointConstr)
        {
            // Constraint code indices 0 to 2 take the three translations and 3 to 5 the three
            // rotations, each stored as the integer value of its enum.
            pointConstr.SetConstraintCode(0, (int)supportGeneral.Translation1);
            pointConstr.SetConstraintCode(1, (int)supportGeneral.Translation2);
            pointConstr.SetConstraintCode(2, (int)supportGeneral.Translation3);
            pointConstr.SetConstraintCode(3, (int)supportGeneral.Rotation1);
            pointConstr.SetConstraintCode(4, (int)supportGeneral.Rotation2);
            pointConstr.SetConstraintCode(5, (int)supportGeneral.Rotation3);
        }
    }
}
