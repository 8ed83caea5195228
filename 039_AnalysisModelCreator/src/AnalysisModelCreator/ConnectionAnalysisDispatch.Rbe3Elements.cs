/*
 * Adapts a connection's finite-element analysis model to its anchor grids. For grids that transfer
 * shear, it resets the stiffness of matching springs; for anchored grids, it hangs the base
 * plate's mesh nodes on a new, heavily constrained node just under the plate. Rbe3 links, local
 * coordinate systems and one-dimensional element ids come from the shared counters coord2RId and
 * lastElemen1DId, so each new object takes the next free number. Existing Rbe3s also matter: their
 * secondary nodes are left out of any new beam Rbe3, so the order in which these links are created
 * changes the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.BasicTypes;
using CI.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using AnalysisModel;

namespace AnalysisModelCreator
{   
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Changes spring stiffness
        /// </summary>
        /// <param name="connectionModel"></param>
        /// <param name="analysisModel"></param>
        public void SetSpringStiffness(IConnectionModel connectionModel, IAnalysisModel analysisModel)
        {
            IList<ISpring> springs = analysisModel.GetSprings();
            // ToDictionary throws if two springs share an Id, so spring ids must be unique here.
            Dictionary<int, ISpring> spDict = springs.ToDictionary(i => i.Id, i => i);
            foreach (IAnchorGrid g in connectionModel.GetAnchorGrids())
            {
                // Only grids whose shear goes through a bearing plate are handled; all other
                // transfer methods leave the springs unchanged.
                if (g.ShearForceTransferMethod != ShearForceTransferMethods.Shear)
                    continue;
                IPlate plateB = g.ShearBearingPlate;
                if (plateB != null && analysisModel.ConnectionData.TryGetNodeIdsEmbeddedInPlate(plateB.Id, out IList<int> nodeIds))
                {
                    foreach (int id in nodeIds)
                    {
                        // The spring is found by node id, so only springs whose Id equals a node
                        // embedded in the bearing plate get stiffness 1.0; other springs keep
                        // their value.
                        if (spDict.TryGetValue(id, out ISpring spr))
                            spr.Spring_stiffness_C = 1.0;
                    }
                }
            }
        }

        /// <summary>
        /// Adds Rbe3 from the node to the beam nodes
        /// </summary>
        /// <param name="lowestNode">Node at contact plane</param>
        /// <param name="bm">Connected beam</param>
        /// <param name="analysisModel">Contact analysis model</param>
        private void AddBeamRbe3Element(Node lowestNode, IConnectedBeam bm, IAnalysisModel analysisModel)
        {
            IList<int> totalStructNodes = GetBeamElementIds(bm, analysisModel);
            // Nodes that are already secondaries of an existing Rbe3 are skipped, so no node is
            // tied to a second Rbe3 from here.
            IList<int> ignoreIds = GetRbe3NodeIds(analysisModel.GetRbe3s());
            Rbe3 ir = SAModelFactory.CreateRbe3();
            // Post-increment: this Rbe3 takes the current counter value and the next 1D element
            // gets the one after it.
            ir.SetId(lastElemen1DId++);
            ir.SetPrimary(lowestNode.GetId());
            ir.SetElementTypeNo(44);
            ir.SetTopologyOnly(true);
            double weight = 1.0;
            // Every secondary gets the same weight of 1.0, so the primary node follows a plain
            // average of the beam nodes.
            foreach (int id in totalStructNodes)
            {
                if (!ignoreIds.Contains(id))
                    ir.AddSecondary(id, weight);
            }
            // An Rbe3 with no secondaries, for example when every beam node was already taken, is
            // dropped instead of being added to the model.
            if (ir.GetSecondaries().Any())
                (analysisModel as AnalysisModelK2).Elements.AddRbe(ir);
        }

        /// <summary>
        /// Returns the shear iron of the first shear-type anchor grid whose design base plate is
        /// this same plate object, or null if there is none; interface == compares references, so
        /// an equal but different plate instance does not match.
        /// </summary>
        private IShearIron FindShearIron(IPlate beamStiffPlate)
        {
            foreach (IAnchorGrid item in connectionModel.GetAnchorGrids())
            {
                if (item.ShearForceTransferMethod == ShearForceTransferMethods.Shear && item.DesignBasePlate == beamStiffPlate)
                {
                    return item.ShearIron;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the secondary node ids of all given Rbe3s into one list; duplicates are kept
        /// and an empty input gives an empty list.
        /// </summary>
        private IList<int> GetRbe3NodeIds(IList<IRbe3> rbe3)
        {
            IList<int> ids = new List<int>();

            for (int i = 0; i < rbe3.Count; i++)
            {
                IRbe3 r = rbe3[i];
                for (int j = 0; j < r.GetSecondaries().Count; j++)
                {
                    ids.Add(r.GetSecondaries()[j]);
                }
            }

            return ids;
        }

        /// <summary>
        /// Get segments of the section profile horizontal decomposition
        /// </summary>
        /// <param name="bm"></param>
        /// <returns></returns>
        private IList<ISegment3D> GetBeamSegments(IConnectedBeam bm)
        {
            // a horizontal section divides the rectangle into two parts.
            // get only the segments on the one side of the section
            IList<ISegment3D> beamSegments = SAModelFactory.CreateEcList<ISegment3D>();
            double beamH = HeightFromAxes(bm.GetSectionProfile()); 
            IMatrix44 tr = MatrixFactory.CreateMatrixTranslationHomogenous(bm.GetOrigin());
            tr.MultiplyByScalar(bm.GetScale());
            foreach (var cp in bm.OutlineComponents)
            {
                foreach (var segment in cp.Value.Geometry.Outline.Segments)
                {
                    // Only the transformed points are used for the tests below, but the
                    // untransformed segment is what gets added to the result.
                    IPoint3D segP1 = tr.Multiply(segment.P1);
                    IPoint3D segP2 = tr.Multiply(segment.P2);
                    // Segments whose two ends differ in X by more than 0.0001 after the transform
                    // are dropped, so only segments of constant X are examined.
                    if (!MathUtils.EQ(segP1.X, segP2.X, 0.0001))
                        continue;

                    double avgZ = Math.Abs(segP1.X);
                    // Keeps a segment when |X| reaches beamH within the tolerance or lies beyond
                    // it; with beamH = 0.15, a segment at X = -0.15 is kept and one at X = 0.10 is
                    // not.
                    if (MathUtils.EQ(avgZ, beamH, 0.0001) || avgZ > beamH)
                    {
                        beamSegments.Add(segment);
                    }
                }
            }
            return beamSegments;
        }

        private void AddPlateRbe3Elements(IAnalysisModel analysisModel, IConnectionModel conModel)
        {
            foreach (IAnchorGrid item in conModel.GetAnchorGrids())
            {
                // Only anchored grids get the plate-to-node link; shear-type grids are handled by
                // the spring and shear-iron code.
                if (item.ShearForceTransferMethod != ShearForceTransferMethods.Anchored)
                {
                    continue;
                }
                IPlate designBasePlate = item.DesignBasePlate;
                IList<int> totalShearNodes = new List<int>();
                IList<IFemElement2D> femsOfBeam = null;
                // If a restraint is already recorded for this plate, the plate is skipped, so
                // calling this method again adds no second dummy node; a plate without meshed
                // elements is skipped as well.
                if (designBasePlate != null && !analysisModel.ConnectionData.HasAnchorGridAnchoringRestraint(designBasePlate.Id) && analysisModel.GeometryModel.TryGetFemElementInPlateById(designBasePlate.Id, out femsOfBeam))
                {
                    // Gathers each mesh node once; node D is read only for quad elements.
                    foreach (IFemElement2D fem in femsOfBeam)
                    {
                        if (!totalShearNodes.Contains(fem.NodeAId))
                        {
                            totalShearNodes.Add(fem.NodeAId);
                        }
                        if (!totalShearNodes.Contains(fem.NodeBId))
                        {
                            totalShearNodes.Add(fem.NodeBId);
                        }
                        if (!totalShearNodes.Contains(fem.NodeCId))
                        {
                            totalShearNodes.Add(fem.NodeCId);
                        }
                        if (fem.IsQuad && !totalShearNodes.Contains(fem.NodeDId))
                        {
                            totalShearNodes.Add(fem.NodeDId);
                        }
                    }
                    IList<Node> shearNodes = new List<Node>(totalShearNodes.Count);
                    foreach (int nd in totalShearNodes)
                    {
                        if (analysisModel.Geometry.TryGetNodeById(nd, out IPoint3D point3D))
                        {
                            // An id that cannot be resolved is left out; a point that is not a
                            // Node is added as null.
                            shearNodes.Add(point3D as Node);
                        }
                    }
                    IList<IPoint3D> contactPoints = EcObjectFactory.CreateEcList<IPoint3D>();
                    // Create dummy node with transformation of the original node
                    IPoint3D lowPoint = designBasePlate.TransformRigid.Origin.Translate(new Vector3D(0.0, 0.0, -0.01));
                    int lowestNodeId = AddDummyNode(lowPoint, analysisModel.Nodes, contactPoints, null);
                    // AddDummyNode is expected to have put the new node first in the empty
                    // contactPoints list, so index 0 is the node just made.
                    Node lowestNode = contactPoints[0] as Node;
                    lowestNode.SetCoordSystemId(AddCoord2R(designBasePlate.TransformRigid, contactPoints[0], analysisModel));
                    // Stiffness 1E10 is applied in each of the three listed directions of the
                    // dummy node, using the node's local coordinate system set just above.
                    int UX_id = CreateConstraint(analysisModel, lowestNodeId, 1E10, 1);
                    int UY_id = CreateConstraint(analysisModel, lowestNodeId, 1E10, 2);
                    int UZ_id = CreateConstraint(analysisModel, lowestNodeId, 1E10, 6);
                    ConnectFemsToNode(lowestNodeId, shearNodes, analysisModel);
                    List<int> restrictedIds = new List<int>();
                    restrictedIds.Add(UX_id);
                    restrictedIds.Add(UY_id);
                    restrictedIds.Add(UZ_id);
                    IList<int> anchoringRestIds = restrictedIds;
                    // Recording the three constraint ids marks this plate as restrained, which is
                    // what the check on entry reads.
                    analysisModel.ConnectionData.SetAnchorGridAnchoringRestraint(designBasePlate.Id, anchoringRestIds);
                }
            }
        }

        private int AddCoord2R(IMatrix44 platePlanMat, IPoint3D beamStiffNode, IAnalysisModel analysisModel)
        {
            IPoint3D coordX = new Vector3D(1.0, 0.0, 0.0);
            IPoint3D coordZ = new Vector3D(0.0, 0.0, 1.0);
            // Both unit axes are taken through the plate matrix, so the new system's X and Z
            // follow the plate's orientation.
            coordZ = platePlanMat.Multiply(coordZ);
            coordX = platePlanMat.Multiply(coordX);
            Cord2R coord2R = SAModelFactory.CreateCord2R();
            coord2R.SetOrigin(beamStiffNode);
            coord2R.SetCoordZ(coordZ);
            coord2R.SetCoordX(coordX);
            // Ids come from the shared coord2RId counter, which is advanced right after, so each
            // call creates a system with a new id.
            coord2R.SetId(coord2RId);
            coord2RId++;

            analysisModel.CoordinateSystems.AddCord2R(coord2R);
            return coord2R.GetId();
        }
    }
}
