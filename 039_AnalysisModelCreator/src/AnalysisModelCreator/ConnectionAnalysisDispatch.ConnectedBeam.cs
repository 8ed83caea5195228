/*
 * Builds the finite-element pieces that tie a connected beam to the connection mesh, plus helpers
 * for springs, contact points, coordinate systems and edge ids. For one beam, AnalyzeConnectedBeam
 * creates a local coordinate system and two nodes near the beam axis. It then adds an Rbe2 from
 * the edge's master node, an Rbe3 that spreads the edge nodes onto the on-beam node, and a bush
 * element whose stiffness CreatePBush derives from the beam section. Element, property and
 * coordinate-system ids come from counters shared on the dispatch object, each incremented after
 * use, so the order of creation fixes which id each item receives.
 */
namespace AnalysisModelCreator
{
    using System.Collections.Generic;
    using System.Linq;
    using AnalysisModel;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using SyneLin.Connections.Model;
    using Media3D = System.Windows.Media.Media3D;

    /// <summary>
    /// Contains methods for creating the analysis model of a connection
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Create node for connected beam
        /// </summary>
        /// <param name="analysisModel">Generic analysis model in which to create new node</param>
        /// <param name="rbe">Rbe element corresponding to edge</param>
        /// <param name="connectedBeam">Selected beam</param>
        private void AnalyzeConnectedBeam(IAnalysisModel analysisModel, Rbe2 rbe, IConnectedBeam connectedBeam)
        {
            // The dictionary gives lookup of mesh points by id; ToDictionary throws if two mesh
            // points share an id.
            var points = analysisModel.GetFEMesh().ToDictionary(point => point.Id, point => point);
            // The node counter is reset to one past the value GetLastNodeId returns for the mesh,
            // before any node is created in this method.
            this.nodeIdCounter = this.GetLastNodeId(analysisModel.GetFEMesh());
            this.nodeIdCounter++;
            rbe.Label = "";
            // Every node touched below is switched to the coordinate system created here, built
            // from the beam's connection matrix.
            int coordinateSystemId = this.CreateCord2R(analysisModel, connectedBeam.GetConnectionObject());

            // Only the first node of the edge Rbe2 fixes the position; if the Rbe2 has no nodes,
            // FirstOrDefault yields 0 and id 0 is looked up.
            IPoint3D rbeNodePosition = points[rbe.GetNode().FirstOrDefault()];
            IPoint3D nodePosition = connectedBeam.GetConnectionObject().TransformToLocal(rbeNodePosition);
            IPoint3D nodePositionWithoutRotation = nodePosition;
            // Zeroing local Y drops the offset across the beam, keeping the position in the local
            // XZ plane.
            nodePosition.Y = 0.0;
            nodePositionWithoutRotation.Z = 0.0;
            // pointOnBeam is taken before the X scaling, so the on-beam node keeps the full local
            // X distance.
            Point3D pointOnBeam = new Point3D(nodePosition);
            // Scaling X by 0.999 pulls the bar node slightly toward the local origin, so the two
            // bush nodes sit at distinct positions; for example X = 200 becomes 199.8, a gap of
            // 0.2.
            nodePosition.X = nodePosition.X * 0.999;

            // Near X = 0 the scaling leaves the two nodes almost together, so a fixed shift is
            // added; for example X = 0 becomes 0.01.
            if (System.Math.Abs(nodePosition.X) < 0.0001)
            {
                // Keep the node off the origin of the local coordinate system
                nodePosition.X = nodePosition.X + 0.01;
            }

            IPoint3D nodePointForBar = connectedBeam.GetConnectionObject().Transform(nodePosition);
            Node nodeForBar = this.GetOrCreateNode(nodePointForBar, analysisModel);
            nodeForBar.CoordinateSystemId = coordinateSystemId;

            IPoint3D nodePointOnBeam = connectedBeam.GetConnectionObject().Transform(pointOnBeam);
            Node nodeOnConnectedBeam = this.GetOrCreateNode(nodePointOnBeam, analysisModel);
            nodeOnConnectedBeam.CoordinateSystemId = coordinateSystemId;

            // The Rbe2 ties the edge's master node to the bar node and takes its element id before
            // the Rbe3 does.
            this.AddRbe2Element(rbe.MasterNode, nodeForBar.Id, "", analysisModel);

            IRbe3 rbeBetweenNodes = new Rbe3();
            rbeBetweenNodes.Id = this.lastElemen1DId++;
            rbeBetweenNodes.RefNode = nodeOnConnectedBeam.Id;
            rbeBetweenNodes.Label = "";
            rbeBetweenNodes.ZeroDisplacement = true;

            // Each edge node enters the Rbe3 with equal weight 1.0 and is moved to the beam
            // coordinate system; the cast expects every mesh point to be a Node.
            foreach (var rbeNode in rbe.GetNode())
            {
                rbeBetweenNodes.SetNodeMasterWeight(rbeNode, 1.0);
                (points[rbeNode] as Node).CoordinateSystemId = coordinateSystemId;
            }

            analysisModel.GetRbe3Elements().Add(rbeBetweenNodes);
            var propertyPBush = this.CreatePBush(connectedBeam, analysisModel);

            // The bush joins the bar node to the on-beam node, oriented by the beam's connection
            // matrix and using the PBush created just above.
            IFemElement1D beam = this.CreateBushElement(0.5, nodeForBar, nodeOnConnectedBeam, connectedBeam.GetConnectionObject() as Matrix44, propertyPBush.GetId(), analysisModel);
        }

        /// <summary>
        /// Creates rbe2 element configured by selected parameters and adds it to the model
        /// </summary>
        /// <param name="nodeMaster">Master node</param>
        /// <param name="nodeSlave">Slave node</param>
        /// <param name="label">Label</param>
        /// <param name="analysisModel">Instance of analysis model.</param>
        private void AddRbe2Element(int nodeMaster, int nodeSlave, string label, IAnalysisModel analysisModel)
        {
            Rbe2 rbe2 = new Rbe2();
            rbe2.Id = this.lastElemen1DId++;
            rbe2.MasterNode = nodeMaster;
            rbe2.Label = label;
            rbe2.GetNode().Add(nodeSlave);
            (analysisModel as AnalysisModelK2).AddRbe2(rbe2);
        }

        /// <summary>
        /// Get PBush property, this proberty is used for connection between axis of bar and support of beam
        /// </summary>
        /// <param name="connectedBeam">connected beam object</param>
        /// <param name="analysisModel">HElper, analysis model that is creating</param>
        /// <returns>created PBush element</returns>
        private IPBush CreatePBush(IConnectedBeam connectedBeam, IAnalysisModel analysisModel)
        {
            ICssCharacteristics sectionProperty = connectedBeam.GetBeamModel().GetSectionProperties();
            // Young's modulus comes from the material of the profile's first component; a profile
            // with no components gives null here and the member access throws.
            double bm = connectedBeam.GetBeamModel().GetProfile().GetComponents().FirstOrDefault().GetMaterial().E;
            double dp = sectionProperty.GetArea();
            double dr = sectionProperty.GetIz();
            double fadc = 0.01;

            System.Windows.Rect boundingRect = connectedBeam.GetBeamModel().GetBoundingRect();
            // The reference length is 1% of the larger bounding dimension; for example a 300 by
            // 150 section gives 3.
            double lengthFchMMultply = fadc * System.Math.Max(boundingRect.Height, boundingRect.Width);

            IPBush propertyPBush = new PBush();
            propertyPBush.Id = this.lastPropertyId++;
            // Components 1 and 2 get E·A/L and component 3 gets E·Iz/L; for example E = 210000, A
            // = 5000 and L = 3 give 3.5e8. A zero-sized bounding rectangle makes L zero, and the
            // double division then gives infinity.
            propertyPBush.AddKxxyKyy(1, bm * dp / lengthFchMMultply);
            propertyPBush.AddKxxyKyy(2, bm * dp / lengthFchMMultply);
            propertyPBush.AddKxxyKyy(3, bm * dr / lengthFchMMultply);

            (analysisModel as AnalysisModelK2).AddPBush(propertyPBush);
            return propertyPBush;
        }

        private int AddSpringElement(IAnalysisModel analysisModel, int nodeAIdForSpring, int nodeBIdForSpring, double stiffnessForSpring, int propertyIdForSpring)
        {
            // Only a positive stiffness creates a spring; zero, negative or NaN stiffness returns
            // -1 and leaves the element counter unchanged.
            if (stiffnessForSpring > 0)
            {
                ISpring springInputStructure = new Spring();
                springInputStructure.Id = this.lastElemen1DId++;
                springInputStructure.NodeA = nodeAIdForSpring;
                springInputStructure.NodeB = nodeBIdForSpring;
                springInputStructure.Stiffness = stiffnessForSpring;
                springInputStructure.PropertyId = propertyIdForSpring;
                // The same id is written as both property and material id.
                springInputStructure.MaterialId = propertyIdForSpring;
                analysisModel.GetNFeStructures().AddSpringInput(springInputStructure);
                return springInputStructure.GetId();
            }

            return -1;
        }

        private IPoint3D FindIntersectionPoint(IConnectedBeam connectedBeam, IConnectionModel connection)
        {
            // The offset search runs only when contact offset is enabled and the connection has
            // bolted plates; otherwise the beam's default rotation point is returned.
            if (this.applyContactOffset)
            {
                var plates = FEModelHelpers.GetBoltedPlates(connection);
                if (plates.Any())
                {
                    foreach (var plate in connectedBeam.GetPlates().Values)
                    {
                        foreach (var weld in connection.GetWelds())
                        {
                            var weldContect = weld.Value;
                            var plateMain = weldContect.GetConnectedEntities()[0] as IPlate;
                            var plateWeld = weldContect.GetConnectedEntities()[1] as IPlate;

                            // A weld qualifies when its second entity is this beam plate and its
                            // first entity is a plate; a weld with fewer than two connected
                            // entities makes the [1] index throw.
                            if (plateWeld == null || !plateWeld.Equals(plate) || plateMain == null)
                            {
                                continue;
                            }

                            // The weld's main plate must be among the bolted plates for the
                            // intersection to be used.
                            if (plates.ContainsKey(plateMain))
                            {
                                var plateLcs = plateMain.GetLocalCoordinateSystem();
                                var beamLcs = connectedBeam.GetConnectionObject();
                                var platePlane = GeomOperation.CreatePlane(plateLcs.Origin.ToPoint3D(), plateLcs.AxisZ.ToVector3D());
                                // The line from the beam origin along its local X axis is
                                // intersected with the main plate's plane, whose normal is the
                                // plate's local Z axis.
                                Media3D.Point3D intersection = GeomOperation.IntersectLinePlane(platePlane, beamLcs.Origin.ToPoint3D(), beamLcs.AxisX.ToVector3D());
                                // The result is undefined when the beam axis runs parallel to the
                                // plate plane, and then the default rotation point is used.
                                if (GeomOperation.IsUndefined(intersection))
                                {
                                    return new Point3D(connectedBeam.GetDefaultRotationPoint());
                                }

                                // Move the point just below the plate surface
                                Media3D.Point3D localPoint = plateLcs.TransformToLocal(intersection);
                                // Setting local Z to -0.001 keeps the in-plane position but places
                                // the point 0.001 off the plate plane on its negative local Z
                                // side. The first qualifying weld decides the result.
                                localPoint.Z = -0.001;
                                Media3D.Point3D point = plateLcs.Transform(localPoint);
                                return new Point3D(point.X, point.Y, point.Z);
                            }
                        }
                    }
                }
            }

            return new Point3D(connectedBeam.GetDefaultRotationPoint());
        }

        /// <summary>
        /// Prepare Coord2R
        /// </summary>
        /// <param name="analysisModel">Generic analysis model in which to create the coordinate system</param>
        /// <param name="connectedBeam">Local coordinate system of the connected beam</param>
        /// <returns>Identifier of the created coordinate system</returns>
        private int CreateCord2R(IAnalysisModel analysisModel, IMatrix44 connectedBeam)
        {
            IPoint3D vectorUp = new Point3D(0, 0, 1);
            IPoint3D x = new Point3D(1, 0, 0);
            // The unit points on local Z and local X are mapped to global with the beam matrix and
            // passed as the system's Z and X vectors.
            vectorUp = connectedBeam.Transform(vectorUp);
            x = connectedBeam.Transform(x);
            Cord2R cs = new Cord2R();
            cs.SetOrigin(connectedBeam.Origin);
            cs.SetZVector(vectorUp);
            cs.SetXVector(x);
            // The id is the current counter value, and the counter is raised only after the system
            // is added.
            cs.SetId(this.coord2RId);
            analysisModel.GetNFeStructures().AddCoord2R(cs);
            coord2RId++;
            return cs.GetId();
        }

        /// <summary>
        /// Returns list of distinct ids of supported edges
        /// </summary>
        /// <param name="supportedEdges">supported edges</param>
        private IList<int> GetDistinctEdgeIds(IList<SupportedEdge> supportedEdges)
        {
            IList<int> supportedEdgesIds = new List<int>();
            if (supportedEdges != null)
            {
                foreach (var supportedEdge in supportedEdges)
                {
                    // The value from ExtractSectionN, not the raw edge id, is what gets
                    // de-duplicated.
                    int positionSpring = ExtractSectionN(supportedEdge.GetEdgeId());
                    // List.Contains keeps the first occurrence in input order; for example values
                    // 3, 5, 3 give [3, 5]. A null edge list gives an empty list.
                    if (!supportedEdgesIds.Contains(positionSpring))
                    {
                        supportedEdgesIds.Add(positionSpring);
                    }
                }
            }

            return supportedEdgesIds;
        }
    }
}
