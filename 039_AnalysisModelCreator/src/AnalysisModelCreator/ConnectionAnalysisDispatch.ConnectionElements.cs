/*
 * Builds the finite-element pieces that stand in for each active connected beam of a connection.
 * For each such beam, the intersection nodes of its first plate get a new centre node, which is
 * tied to them by one RBE3 element and three springs per node. Beam elements then run from that
 * centre to points of the beam's last segment, and RBE2 elements tie those points to the support
 * nodes listed for the beam in EndingNodes. CreateBeamElems and CreateRbe3Element both draw ids
 * from the shared counter lastElemen1DId, so beam and RBE3 ids never collide within one run.
 */
namespace AnalysisModelCreator
{
    using AnalysisModel;
    using GALVENO;
    using CI.BasicTypes;
    using CI.Geometry3D;
    using SyneLin.Connections.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Expects analysisModel to be an AnalysisModelK2, because its CrossSectionIds and
        /// EndingNodes are read through an as-cast. Materials and sections are registered before
        /// the loop, and CreateRodProperty is later given those CrossSectionIds.
        /// </summary>
        private void CreateConnectionElements(IAnalysisModel analysisModel, IConnectionModel connectionModel, IDictionary<IPlate, IList<Node>> _nodesIntersectionsPlates)
        {
            IDictionary<GALVENO.StructModel.Libraries.Material.IMaterial, int> allMatIds = GetAllMatIds(connectionModel);

            AddMaterialsAndSections(analysisModel as AnalysisModelK2, CreateCssComponents(allMatIds));

            // plate
            IEnumerator<KeyValuePair<int, IConnectedBeam>> enumerator = connectionModel.GetConnectedBeams().GetEnumerator();
            KeyValuePair<int, IConnectedBeam> connectedBeamKvp;

            try
            {
                while (enumerator.MoveNext())
                {
                    connectedBeamKvp = enumerator.Current;
                    if (connectedBeamKvp.Value.IsActive)
                    {
                        // Only the first plate of the beam is looked up, and a beam whose plate
                        // has no entry in the intersection map is skipped.
                        IPlate plateBeam = connectedBeamKvp.Value.GetPlates().Values.FirstOrDefault();
                        IList<Node> nodes;
                        if (_nodesIntersectionsPlates.TryGetValue(plateBeam, out nodes))
                        {
                            // An empty node list produces no centre node and no elements for this
                            // beam.
                            if (nodes.Any())
                            {
                                IPoint3D point = GetCentralPoint(nodes);

                                // The centre node is created at the central point of the plate's
                                // intersection nodes and becomes the master of the RBE3 and one
                                // end of every spring and beam element below.
                                Node centerIntNode = AddIntersectionNodes(point, analysisModel);

                                CreateRbe3Element(centerIntNode, nodes, analysisModel);

                                ComputeNodeStiffness(centerIntNode, nodes, connectedBeamKvp.Value, analysisModel);

                                PhysicalType1DGeneral rodProperty = CreateRodProperty(analysisModel, connectedBeamKvp.Value.CrossSection, (analysisModel as AnalysisModelK2).CrossSectionIds);

                                int rodPropId = AddPhysicalType(rodProperty, analysisModel);

                                IDictionary<int, Node> supportNodePolyLine = null;

                                // A beam with no EndingNodes entry keeps its RBE3 and springs but
                                // gets no beam or RBE2 elements.
                                if ((analysisModel as AnalysisModelK2).EndingNodes.TryGetValue(connectedBeamKvp.Value.Id, out supportNodePolyLine))
                                {
                                    // With a single support entry, its key picks the end of the
                                    // last segment: for example, {0: n} uses BegPoint and {1: n}
                                    // uses EndPoint. In both cases one beam runs from the centre
                                    // to that point.
                                    if (supportNodePolyLine.Count == 1)
                                    {
                                        if (supportNodePolyLine.FirstOrDefault().Key == 0)
                                        {
                                            Node endNode = AddIntersectionNodes(connectedBeamKvp.Value.Segment.GetSegments().Last().BegPoint, analysisModel);

                                            IList<IFemElement1D> toCountElem = CreateBeamElems(analysisModel, centerIntNode, endNode, rodPropId);

                                            analysisModel.Members.AddRange(toCountElem);

                                            // The generated beam elements are recorded under the
                                            // beam id, converted to int.
                                            analysisModel.SupportingNodesDOFs.Add(Convert.ToInt32(connectedBeamKvp.Value.Id), toCountElem);

                                            AddRbe2Element(supportNodePolyLine.FirstOrDefault().Value.Id, endNode.Id, "UNREADABLE_44", analysisModel);
                                        }
                                        else
                                        {
                                            Node endNode = AddIntersectionNodes(connectedBeamKvp.Value.Segment.GetSegments().Last().EndPoint, analysisModel);

                                            IList<IFemElement1D> toCountElem = CreateBeamElems(analysisModel, centerIntNode, endNode, rodPropId);

                                            analysisModel.Members.AddRange(toCountElem);

                                            analysisModel.SupportingNodesDOFs.Add(Convert.ToInt32(connectedBeamKvp.Value.Id), toCountElem);

                                            AddRbe2Element(supportNodePolyLine.FirstOrDefault().Value.Id, endNode.Id, "UNREADABLE_44", analysisModel);

                                        }
                                    }
                                    else
                                    {
                                        // With more than one support entry, keys 0 and 1 are read
                                        // directly, so both must be present. The chain then runs
                                        // begin node, centre, end node as two beam elements.
                                        Node begNode = AddIntersectionNodes(connectedBeamKvp.Value.Segment.GetSegments().Last().BegPoint, analysisModel);

                                        Node endNode = AddIntersectionNodes(connectedBeamKvp.Value.Segment.GetSegments().Last().EndPoint, analysisModel);

                                        IList<IFemElement1D> toCountElem1 = CreateBeamElems(analysisModel, begNode, centerIntNode, rodPropId);

                                        IList<IFemElement1D> toCountElem2 = CreateBeamElems(analysisModel, centerIntNode, endNode, rodPropId);

                                        toCountElem1.AddRange(toCountElem2);

                                        analysisModel.Members.AddRange(toCountElem1);

                                        analysisModel.SupportingNodesDOFs.Add(Convert.ToInt32(connectedBeamKvp.Value.Id), toCountElem1);


                                        // Key 0 is tied to the begin node and key 1 to the end
                                        // node, matching the order used when the chain was built.
                                        AddRbe2Element(supportNodePolyLine[0].Id, begNode.Id, "UNREADABLE_44", analysisModel);

                                        AddRbe2Element(supportNodePolyLine[1].Id, endNode.Id, "UNREADABLE_44", analysisModel);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// The node list always holds two nodes, so the loop yields exactly one beam element. Its
        /// local Z axis comes from GetMatrixRefGlobal(begNode, endNode) and is copied unchanged to
        /// the element's end.
        /// </summary>
        public IList<IFemElement1D> CreateBeamElems(IAnalysisModel analysisModel, Node begNode, Node endNode, int rodPropID)
        {
            IList<IFemElement1D> femMemebers = new List<IFemElement1D>();

            double length = CI.Geometry3D.Point3D.Distance(begNode, endNode);

            IMatrix44 targMatrixRefSys = GetMatrixRefGlobal(begNode, endNode);

            IList<Node> nodeCollection = new List<Node>();
            nodeCollection.Add(begNode);
            nodeCollection.Add(endNode);

            for (int i = 0; i < nodeCollection.Count - 1; i++)
            {
                IFemElement1D elem = new FemElement1D(FemElement1DType.Beam);

                elem.BegNode = nodeCollection[i].Id;

                elem.EndNode = nodeCollection[i + 1].Id;

                elem.Length = CI.Geometry3D.Point3D.Distance(nodeCollection[i], nodeCollection[i + 1]);

                elem.RodPropertyId = rodPropID;

                // The post-increment gives the element the current counter value and advances the
                // counter for the next element of any kind.
                elem.Id = lastElemen1DId++;

                elem.LocalZx = targMatrixRefSys.AxisZ.DirectionX;

                elem.LocalZy = targMatrixRefSys.AxisZ.DirectionY;

                elem.LocalZz = targMatrixRefSys.AxisZ.DirectionZ;

                elem.EndLocalZx = elem.LocalZx;

                elem.EndLocalZy = elem.LocalZy;

                elem.EndLocalZz = elem.LocalZz;

                femMemebers.Add(elem);
            }
            return femMemebers;
        }

        /// <summary>
        /// The centre node is the master and each plate intersection node is a slave with weight 1.
        /// With IsCouplingMoment set, moments are coupled as well.
        /// </summary>
        private void CreateRbe3Element(Node centerIntNode, IList<Node> nodes, IAnalysisModel analysisModel)
        {
            IRbe3 rbeMember = new Rbe3();

            rbeMember.Id = lastElemen1DId++;

            rbeMember.MasterNode = centerIntNode.Id;

            rbeMember.Degrees3 = "UNREADABLE_44";

            rbeMember.IsCouplingMoment = true;

            foreach (Node node in nodes)
            {
                rbeMember.AddSlaveNode(node.Id, 1);
            }

            analysisModel.Rbe3Elements.Add(rbeMember);
        }
        /// <summary>
        /// For each intersection node, three springs with codes 4, 5 and 6 are added between the
        /// centre and that node. All three share one stiffness, E·A/L, taken from the first profile
        /// component's material, the section area and the segment length.
        /// </summary>
        private void ComputeNodeStiffness(Node centerIntNode, IList<Node> nodes, IConnectedBeam connectedBeam, IAnalysisModel analysisModel)
        {

            foreach (Node node in nodes)
            {
                double modulus = connectedBeam.CrossSection.Profile.Components.FirstOrDefault().Material.E;

                double area = connectedBeam.CrossSection.Properties.A;

                double length = GeomOperation.GetLength(connectedBeam.Segment);

                // For example, E = 210000, A = 1000 and L = 2000 give 210000·1000/2000 = 105000.
                // Under double arithmetic, a zero length gives an infinite stiffness.
                double stiffness = modulus * area / length;

                int shearElId = AddSpringElement(analysisModel, centerIntNode.Id, node.Id, stiffness, 4);

                int axialElId = AddSpringElement(analysisModel, centerIntNode.Id, node.Id, stiffness, 5);

                int torElId = AddSpringElement(analysisModel, centerIntNode.Id, node.Id, stiffness, 6);
            }
        }

    }
}
