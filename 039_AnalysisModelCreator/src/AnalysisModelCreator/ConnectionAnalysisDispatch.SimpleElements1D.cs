/*
 * Builds the simplified 1D analysis model of a connection, turning each connected beam that has
 * supported edges into spring elements between its reference point and its first segment's end
 * nodes. Each distinct supported edge gets its own node at the beam start, tied to one segment end
 * by a rigid RBE2 element and sorted by the edge's direction flags into the class-level free,
 * connected, hinge, roller and guided node lists. Element ids for springs and RBE2 elements come
 * from one shared counter, lastElemen1DId. A closing RBE2 links the far segment ends of
 * single-edge beams to the first processed beam's start node.
 */
namespace AnalysisModelCreator
{
    using System;
    using AnalysisModel;
    using CI.Geometry3D;
    using CI.StructuralElements;
    using SyneLin.Connections.Model;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections;
    using PrideZa.ConnectionBasicTypes.Connections;
    using GALVENO.StructModel.Sections.Parametric;
    using CI.Common;
    using CI.StructuralElements.Materials;
    using GALVENO.StructModel.Libraries.Material.Standards;
    using CI.DataModel.Materials;
    using CI.DataModel.App;
    using CI.Material;
    using GALVENO.StructModel.Sections.Steel;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Sections.Catalogues;

    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Expects analysisModel to be an AnalysisModelK2, because nodes and RBE2 members are added
        /// through that cast.
        /// </summary>
        protected void AddSimpleElements1D(IConnectionModel connectionModel, IAnalysisModel analysisModel)
        {
            // Maps each material to an index that GetType1DGeneral uses when building a beam's
            // section type.
            IDictionary<IMaterial, int> materials = this.AddMaterials(connectionModel);

            IList<Node> rbe2Nodes1 = new List<Node>();
            // The start node of the first beam with supported edges becomes the master of the
            // closing RBE2; rbe2Nodes1 gathers that element's slave candidates.
            Node mainNode = null;
            foreach (KeyValuePair<int, IConnectedBeam> beam in connectionModel.ConnectedBeams)
            {
                // Beams without supported edges add nothing to the model.
                if (beam.Value.SupportedEdges != null)
                {
                    IPoint3D start = beam.Value.Geometry3D.Start;

                    // The dictionary is registered under the beam id while still empty and is
                    // filled per edge id further down.
                    IDictionary<int, Node> nodes = new Dictionary<int, Node>();

                    (analysisModel as AnalysisModelK2).NodesProperty.AddNodes(beam.Value.Id, nodes);

                    // Only the first segment is used, so its start and end points define the
                    // spring span.
                    IPoint3D beamEndPoint1 = beam.Value.Segments[0].StartPoint;

                    IPoint3D beamEndPoint2 = beam.Value.Segments[0].EndPoint;

                    // node1 is the beam's reference start point; node2 and node3 are the ends of
                    // segment 0.
                    Node node1 = this.TransformNode(start, analysisModel);
                    Node node2 = this.TransformNode(beamEndPoint1, analysisModel);
                    Node node3 = this.TransformNode(beamEndPoint2, analysisModel);

                    PhysicalType1DGeneral type1DGeneral = this.GetType1DGeneral(beam.Value.RefSection, materials);

                    // Only the first qualifying beam sets mainNode.
                    if (mainNode == null)
                    {
                        mainNode = node1;
                    }

                    // A relative position within 0.001 of 0.5 splits the span at node1 into two
                    // springs; any other position gives one spring across the whole segment.
                    if(Math.Abs(beam.Value.RelativePosition - (0.5) ) < 0.001)
                    {
                        IFemElement1D element1 = new FemElement1D(FemElement1DType.Spring);
                        element1.Id = lastElemen1DId++;
                        element1.NodeFrom = node2.Id;
                        element1.NodeTo = node1.Id;
                        element1.PhysicalType = GetPhysicalType1dBasic(node2, node1);
                        element1.Type1DGeneral = this.GetType1DSpring(type1DGeneral, analysisModel);
                        // The beam's local Y axis direction is used as the orientation vector of
                        // the spring.
                        element1.X1 = beam.Value.RefPosition.AxisY.DirectionX;
                        element1.X2 = beam.Value.RefPosition.AxisY.DirectionY;
                        element1.X3 = beam.Value.RefPosition.AxisY.DirectionZ;
                        SetSpringMaterial(element1, beam.Value.RefPosition, beam.Value.RefSection, true);
                        analysisModel.ElementsProperty1D.Add(element1);

                        // The second half reuses the first spring's type, so both halves share one
                        // stiffness definition.
                        IFemElement1D element2 = new FemElement1D(FemElement1DType.Spring);
                        element2.Id = lastElemen1DId++;
                        element2.NodeFrom = node1.Id;
                        element2.NodeTo = node3.Id;
                        element2.PhysicalType = GetPhysicalType1dBasic(node1, node3);
                        element2.Type1DGeneral = element1.Type1DGeneral;
                        element2.X1 = beam.Value.RefPosition.AxisY.DirectionX;
                        element2.X2 = beam.Value.RefPosition.AxisY.DirectionY;
                        element2.X3 = beam.Value.RefPosition.AxisY.DirectionZ;
                        SetSpringMaterial(element2, beam.Value.RefPosition, beam.Value.RefSection, true);
                        analysisModel.ElementsProperty1D.Add(element2);
                    }
                    else
                    {
                        // Single spring from segment start to segment end, skipping node1.
                        IFemElement1D element1 = new FemElement1D(FemElement1DType.Spring);
                        element1.Id = lastElemen1DId++;
                        element1.NodeFrom = node2.Id;
                        element1.NodeTo = node3.Id;
                        element1.PhysicalType = GetPhysicalType1dBasic(node2, beamEndPoint2);
                        element1.Type1DGeneral = this.GetType1DSpring(type1DGeneral, analysisModel);
                        element1.X1 = beam.Value.RefPosition.AxisY.DirectionX;
                        element1.X2 = beam.Value.RefPosition.AxisY.DirectionY;
                        element1.X3 = beam.Value.RefPosition.AxisY.DirectionZ;
                        SetSpringMaterial(element1, beam.Value.RefPosition, beam.Value.RefSection, true);
                        analysisModel.ElementsProperty1D.Add(element1);
                    }

                    // Each distinct edge id is handled once, even when several supported edges
                    // share it.
                    IList<int> connectionBeamSegments = GetDistinctEdgeIds(beam.Value.SupportedEdges);
                    foreach (int connectorBeam in connectionBeamSegments)
                    {
                        // Each edge gets its own node at the beam start, stored in the beam's node
                        // dictionary under the edge id.
                        Node rbeTransformedNodePositionStart = this.TransformNode(start, analysisModel);
                        nodes[connectorBeam] = rbeTransformedNodePositionStart;

                        // Only the first edge node of a beam is kept as the beam's dummy node.
                        if (!analysisModel.DummyNodesMapping.Contains(beam.Value.Id))
                        {
                            analysisModel.DummyNodesMapping.Add(beam.Value.Id, rbeTransformedNodePositionStart);
                        }

                        Rbe2 rbe1 = new Rbe2();
                        rbe1.Id = lastElemen1DId++;
                        rbe1.MasterNode = rbeTransformedNodePositionStart.Id;
                        rbe1.PhysicalType = new FemPhysicalType(44);
                        // Edge id 0 ties the segment start to the edge node; any other id ties the
                        // segment end.
                        if (connectorBeam == 0)
                        {
                            rbe1.SlaveNodes.Add(node2.Id);
                            // With a single edge, the opposite segment end is left for the closing
                            // RBE2 so the beam stays linked to mainNode.
                            if (connectionBeamSegments.Count == 1)
                            {
                                rbe2Nodes1.Add(node3);
                            }
                        }
                        else
                        {
                            rbe1.SlaveNodes.Add(node3.Id);
                            if (connectionBeamSegments.Count == 1)
                            {
                                rbe2Nodes1.Add(node2);
                            }
                        }

                        (analysisModel as AnalysisModelK2).MembersProperty.Add(rbe1);

                        // All supported edges carrying this edge id classify the same node, so one
                        // node can land in several lists.
                        foreach (SupportedEdge beamEdge in beam.Value.SupportedEdges)
                        {
                            if (connectorBeam == beamEdge.Edge.Id)
                            {
                                // freeNodes is checked before adding, but connectedNodes below is
                                // not, so repeated Connected edges can add a node twice.
                                if (!freeNodes.Contains(rbeTransformedNodePositionStart))
                                {
                                    freeNodes.Add(rbeTransformedNodePositionStart);
                                }

                                if (beamEdge.Direction == BeamSegmentEndFlags.Connected)
                                {
                                    connectedNodes.Add(rbeTransformedNodePositionStart);
                                }
                                else if(beamEdge.Direction != BeamSegmentEndFlags.None)
                                {
                                    // Direction is read as bit flags: 1 start, 2 end, 4 top.
                                    const int startF = 1;
                                    const int endF = 2;
                                    const int topF = 4;

                                    bool isStartFlag = ((int)beamEdge.Direction & startF) == startF;
                                    bool isEndFlag = ((int)beamEdge.Direction & endF) == endF;
                                    bool isTopFlag = ((int)beamEdge.Direction & topF) == topF;

                                    // Every flagged non-Connected edge gives its node a coordinate
                                    // system from the beam's reference position, even when no list
                                    // below matches.
                                    rbeTransformedNodePositionStart.CoordSystem = CreateCord2R(analysisModel, beam.Value.RefPosition);

                                    // For example, value 6 (end and top) makes a hinge, 4 (top
                                    // only) a roller and 2 (end only) a guided node; any value
                                    // with the start bit joins none of these lists.
                                    if (!isStartFlag && isEndFlag && isTopFlag)
                                    {
                                        hingeNodes.Add(rbeTransformedNodePositionStart);
                                    }
                                    if(!isStartFlag && !isEndFlag && isTopFlag)
                                    {
                                        rollerNodes.Add(rbeTransformedNodePositionStart);
                                    }
                                    if(!isStartFlag && isEndFlag && !isTopFlag)
                                    {
                                        guidedNodes.Add(rbeTransformedNodePositionStart);
                                    }

                                }
                            }
                        }
                    }
                }
            }

            // Runs only when at least one single-edge beam left a free segment end.
            if (mainNode != null && rbe2Nodes1.Any())
            {
                Rbe2 rbe1 = new Rbe2();
                rbe1.Id = lastElemen1DId++;
                rbe1.MasterNode = mainNode.Id;
                rbe1.PhysicalType = new FemPhysicalType(44);
                foreach (Node node in rbe2Nodes1)
                {
                    // mainNode is skipped as a slave because it is already the master.
                    if (node.Id != mainNode.Id)
                    {
                        rbe1.SlaveNodes.Add(node.Id);
                    }
                }

                // An RBE2 with no slaves, when every collected node was mainNode, is not added.
                if (rbe1.SlaveNodes.Any())
                {
                    (analysisModel as AnalysisModelK2).MembersProperty.Add(rbe1);
                }
            }
        }
    }
}
