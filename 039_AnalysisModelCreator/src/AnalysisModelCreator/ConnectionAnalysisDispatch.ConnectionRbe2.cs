/*
 * Ties the primary member's intersection node to nearby nodes of connected beams with one rigid
 * link (Rbe2) added to the analysis model. Nodes already used by any existing rigid link are
 * gathered first so that no node is taken twice. A connected member's node joins the new link when
 * it lies within a tolerance scaled to that member's section size. The method draws its link index
 * from the shared lastElemen1DId counter, and it may add the new node to the shared connectedNodes
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace AnalysisModelCreator
{
    /// <summary>
    /// This class represent the entire AnalysisModel and methods used for Connection analysis
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Ties the node of the primary member to the nearby nodes of the connected beams by a rigid link
        /// </summary>
        /// <param name="analysisModel">model the rigid link is added to</param>
        /// <param name="connection">analysed connection</param>
        /// <param name="connectedMember">connection checked for colinear beams</param>
        private void AddConnectionRbe2(AnalysisModel.IAnalysisModel analysisModel, IConnectionModel connection, IConnectionModel connectedMember)
        {
            IConnectedBeam parentMember = connection.GetPrimaryMember();
            // Colinearity is taken from connectedMember, not connection, and is only used at the
            // end to decide whether the parent node is recorded.
            bool isBeamColinear = AreBeamColinear(connectedMember);

            // Members that gave at least one slave node; its count decides the final
            // connectedNodes step.
            IList<IConnectedBeam> usedMembers = new List<IConnectedBeam>();
            IList<int> allUsedRoundedNodes = new List<int>();

            // The model is read as AnalysisModelK2 to reach its rigid links, and the enumerator is
            // disposed in finally as a foreach would do.
            IEnumerator<AnalysisModel.Rbe2> enumerator = (analysisModel as AnalysisModel.AnalysisModelK2).RigidLinks.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    AnalysisModel.Rbe2 rb = enumerator.Current;
                    // Add master node of this rb
                    allUsedRoundedNodes.Add(rb.MasterNodeId);
                    // Add slave nodes of this rb
                    allUsedRoundedNodes.AddRange(rb.SlaveNodes);
                }
            }
            finally
            {
                enumerator.Dispose();
            }

            // Add all the nodes on connected subparent member to Rbes
            if (parentMember != null)
            {
                IPoint3D adjustedIntersectionPoint = new Point3D(parentMember.IntersectionPoint);
                // The new support node at the primary member's intersection point becomes the
                // link's master node.
                AnalysisModel.Node parentMainBeamNode = AddSupportNode(adjustedIntersectionPoint, analysisModel);
                AnalysisModel.Rbe2 newParentRbe = new AnalysisModel.Rbe2();
                // The link takes the current counter value and the shared counter moves on to the
                // next one.
                newParentRbe.Index = lastElemen1DId++;
                newParentRbe.MasterNodeId = parentMainBeamNode.Index;
                newParentRbe.TypeCode = AnalysisModel.ElementTypeCode.BEAMRIGID;
                IPoint3D slaveNodeGlobalCoordinate = null;

                foreach (KeyValuePair<int, IConnectedBeam> iConnectedBeamKeyValue in connection.GetConnectedAndIntersectedMembers())
                {
                    IConnectedBeam member = iConnectedBeamKeyValue.Value;
                    if (member.GetCrossSection() != null)
                    {
                        // The tolerance is 0.6 of the larger bounds dimension in model length
                        // units, e.g. height 0.3, width 0.2 and LengthFactor 1 give 0.18.
                        double plateThick = 0.6;
                        double beamHeight = member.GetBeamModel().Bounds.Height;
                        double beamWidth = member.GetBeamModel().Bounds.Width;

                        double extension = plateThick * Math.Max(beamHeight, beamWidth) / analysisModel.Settings.LengthFactor;
                        IList<int> roundedNodesOfThisConnectedMember = GetBeamElementIds(member, analysisModel);

                        Matrix44 r = member.MemberSystemPoint.GlobalSystemTransformationMatrix();
                        // With its translation set to the master node, this member-system matrix
                        // is used to measure each node against the master node.
                        r.SetTranslation(parentMainBeamNode);

                        foreach (int nodeId in roundedNodesOfThisConnectedMember)
                        {
                            if (analysisModel.GetGeometry().FindRodNode(nodeId, ref slaveNodeGlobalCoordinate))
                            {
                                // A node is a candidate when the transformed coordinate's length
                                // equals zero within the extension tolerance and the node is not
                                // the master itself.
                                if (MathOperations.TestIfDoubleEqual(r.Multiply(slaveNodeGlobalCoordinate).Magnitude, 0.0, extension)
                                && parentMainBeamNode.Index != nodeId)
                                {
                                    // check if node is in rbe
                                    if (!newParentRbe.SlaveNodes.Contains(nodeId) && !allUsedRoundedNodes.Contains(nodeId))
                                    {
                                        // add node to rbe
                                        newParentRbe.SlaveNodes.Add(nodeId);
                                        if (!usedMembers.Contains(member))
                                        {
                                            usedMembers.Add(member);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // A link with no slave nodes is discarded, so the model gets no empty link.
                if (newParentRbe.SlaveNodes.Any())
                {
                    (analysisModel as AnalysisModel.AnalysisModelK2).RigidLinks.Add(newParentRbe);
                }

                // The parent node is recorded when exactly one member was tied to it, or when the
                // beams of connectedMember are colinear.
                if (usedMembers.Count == 1 || isBeamColinear)
                {
                    connectedNodes.Add(parentMainBeamNode);
                }
            }
        }
    }
}
