/*
 * Turns each point load impulse of a load case into nodal forces and moments for the solver, and
 * ignores impulses of any other kind. For each impulse it tries, in order, a connection link near
 * the load, a fixing device at the load, a node already mapped in pointNodes, and finally a point
 * on a member part, and it uses the first one that matches. The first three branches write one
 * ForceInNode or MomentInNode directly on the matched node. The last branch spreads the load
 * through an AnalysisFreeLoad of the member part, which is kept across consecutive impulses on the
 * same part and disposed when the part changes and once more at the end.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Mathematics;
using GALVENO.StructModel.Loading;
using IdeaMesher;
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Results are appended to loadCase.ForcesInNode and loadCase.MomentsInNode. The two flags
        /// are only passed on to BuildLinkNode, so they affect only loads that land on a connection
        /// link. An impulse that matches no branch adds nothing, and in the three node branches
        /// neither does a LoadType other than Concentrated or Moment.
        /// </summary>
        private void DispatchLoads(SolverLoadCase loadCase, IEnumerable<LoadImpulse2D> loadImpulses,
          bool isLoadInInvertedPart, bool invertLoadInInvertedPart)
        {
            // Member part whose free load is held in current_load; consecutive member-point
            // impulses on the same part reuse that free load instead of fetching a new one.
            MemberPart2D lastMemberPart = null;
            // Free load owned by this method: it is disposed when replaced and again after the
            // loop.
            AnalysisFreeLoad current_load = null;

            // Seting loads on fixed or connection or real points
            foreach (var loadImpulse in loadImpulses.OfType<PointLoadImpulse2D>())
            {
                // The scope holds the impulse so that IsLinkNearLoad and IsFixingAtLoad can test
                // candidates against it.
                PointLoadScope scope = new PointLoadScope();
                scope.LoadImpulse = loadImpulse;
                // Set before the scope tests below, which search model2D.NonConformities for links
                // and fixing devices at the impulse.
                loadImpulse.SetNonConformities(nonConformities);

                // get load on connection points
                Point2DLink link = model2D.NonConformities.PointConnectionLinks.OfType<Point2DLink>().FirstOrDefault(scope.IsLinkNearLoad);
                // A connection link takes priority over every other match, even if the point is
                // also a fixing device or a mapped node.
                if (link != null)
                {
                    // Only the returned node is used here; the factors and parts outputs are not
                    // read.
                    Node node = BuildLinkNode(link, isLoadInInvertedPart,
                      invertLoadInInvertedPart, out var factors, out var parts);

                    // In the transformed load, X and Y become the in-plane force components and Z
                    // the moment, as the assignments below use them.
                    LoadImpulse loadInMemberEndCoorSystem = SyneLin.DRDesign.Loading.LoadTransform.TransformLoadDRD2D(loadImpulse.Load, analysisSetup.LoadSetup);

                    if (loadImpulse.LoadType == LoadType.Concentrated)
                    {
                        // Eccentricities within 1e-6 of zero skip the transform, so 5e-7 leaves X
                        // and Y as they are. Z is never changed by this step.
                        if (!MathMT.IsZero(loadImpulse.Eccentricity, 1e-6))
                        {
                            System.Windows.Vector vectEccentricity = new System.Windows.Vector(loadInMemberEndCoorSystem.X, loadInMemberEndCoorSystem.Y);
                            vectEccentricity = MathGeom.HomogenousTransform(vectEccentricity, loadImpulse.Eccentricity);
                            loadInMemberEndCoorSystem.X = vectEccentricity.X;
                            loadInMemberEndCoorSystem.Y = vectEccentricity.Y;
                        }

                        // create load in node
                        AnalysisModel.ForceInNode forceInNode = new ForceInNode();

                        // Only the two in-plane force components are written for a link node.
                        forceInNode.Vx = loadInMemberEndCoorSystem.X;
                        forceInNode.Vy = loadInMemberEndCoorSystem.Y;
                        forceInNode.NodeId = node.Id;
                        forceInNode.LoadCase = loadCase.LoadCase;

                        // add to solver
                        loadCase.ForcesInNode.Add(forceInNode);
                    }

                    // A moment impulse uses only the Z component, placed in Mz, while Mx and My
                    // stay zero. Eccentricity is not applied to moments.
                    if (loadImpulse.LoadType == LoadType.Moment)
                    {
                        AnalysisModel.MomentInNode momentInNode = new MomentInNode();

                        momentInNode.NodeId = node.Id;
                        momentInNode.LoadCase = loadCase.LoadCase;
                        momentInNode.Mx = 0.0;
                        momentInNode.My = 0.0;
                        momentInNode.Mz = loadInMemberEndCoorSystem.Z;

                        loadCase.MomentsInNode.Add(momentInNode);
                    }
                }
                else
                {
                    // Reached only when no connection link is near the load.
                    FixingDevicePoint2D fPoint = model2D.NonConformities.FixingDevicePoints.OfType<FixingDevicePoint2D>().FirstOrDefault(scope.IsFixingAtLoad);

                    if (fPoint != null)
                    {
                        Node fixingDeviceNode;
                        // If the fixing device point has no node in pointNodeLookup, the impulse
                        // is dropped; the pointNodes and member branches are not tried for it.
                        bool fixed_success = pointNodeLookup.TryGetValue(fPoint.Point, out fixingDeviceNode);

                        if (fixed_success)
                        {
                            LoadImpulse loadInMemberEnd = SyneLin.DRDesign.Loading.LoadTransform.TransformLoadDRD2D(loadImpulse.Load, analysisSetup.LoadSetup);

                            if (loadImpulse.LoadType == LoadType.Concentrated)
                            {
                                if (!MathMT.IsZero(loadImpulse.Eccentricity, 1e-6))
                                {
                                    System.Windows.Vector vectEccentricity = new System.Windows.Vector(loadInMemberEnd.X, loadInMemberEnd.Y);
                                    vectEccentricity = MathGeom.HomogenousTransform(vectEccentricity, loadImpulse.Eccentricity);
                                    loadInMemberEnd.X = vectEccentricity.X;
                                    loadInMemberEnd.Y = vectEccentricity.Y;
                                }

                                // create load in node
                                AnalysisModel.ForceInNode forceInNode = new ForceInNode();

                                forceInNode.NodeId = fixingDeviceNode.Id;
                                forceInNode.LoadCase = loadCase.LoadCase;
                                forceInNode.Vx = loadInMemberEnd.X;
                                forceInNode.Vy = loadInMemberEnd.Y;
                                forceInNode.Vz = 0.0;

                                // add to solver
                                loadCase.ForcesInNode.Add(forceInNode);
                            }

                            if (loadImpulse.LoadType == LoadType.Moment)
                            {
                                AnalysisModel.MomentInNode momentInNode = new MomentInNode();

                                momentInNode.NodeId = fixingDeviceNode.Id;
                                momentInNode.LoadCase = loadCase.LoadCase;
                                momentInNode.Mx = 0.0;
                                momentInNode.My = 0.0;
                                momentInNode.Mz = loadInMemberEnd.Z;

                                loadCase.MomentsInNode.Add(momentInNode);
                            }
                        }
                    }
                    else if (pointNodes.ContainsKey(loadImpulse.Node))
                    {
                        // The key is the impulse's own Node, so this handles loads placed directly
                        // on a node already mapped in pointNodes.
                        bool is_success = pointNodes.TryGetValue(loadImpulse.Node, out Node node);
                        if (is_success)
                        {
                            LoadImpulse loadInMemberEnd = SyneLin.DRDesign.Loading.LoadTransform.TransformLoadDRD2D(loadImpulse.Load, analysisSetup.LoadSetup);

                            if (loadImpulse.LoadType == LoadType.Concentrated)
                            {
                                if (!MathMT.IsZero(loadImpulse.Eccentricity, 1e-6))
                                {
                                    System.Windows.Vector vectEccentricity = new System.Windows.Vector(loadInMemberEnd.X, loadInMemberEnd.Y);
                                    vectEccentricity = MathGeom.HomogenousTransform(vectEccentricity, loadImpulse.Eccentricity);
                                    loadInMemberEnd.X = vectEccentricity.X;
                                    loadInMemberEnd.Y = vectEccentricity.Y;
                                }

                                // create load in node
                                AnalysisModel.ForceInNode forceInNode = new ForceInNode();

                                forceInNode.NodeId = node.Id;
                                forceInNode.LoadCase = loadCase.LoadCase;
                                forceInNode.Vx = loadInMemberEnd.X;
                                forceInNode.Vy = loadInMemberEnd.Y;
                                forceInNode.Vz = 0.0;

                                // add to solver
                                loadCase.ForcesInNode.Add(forceInNode);
                            }

                            if (loadImpulse.LoadType == LoadType.Moment)
                            {
                                AnalysisModel.MomentInNode momentInNode = new MomentInNode();

                                momentInNode.NodeId = node.Id;
                                momentInNode.LoadCase = loadCase.LoadCase;
                                momentInNode.Mx = 0.0;
                                momentInNode.My = 0.0;
                                momentInNode.Mz = loadInMemberEnd.Z;

                                loadCase.MomentsInNode.Add(momentInNode);
                            }
                        }
                    }
                    else
                    {
                        // get load on real structure point
                        var segmentsPoints = loadImpulse.Node.GetPointOnParts(model2D.NonConformities, true);

                        // A null or empty result from GetPointOnParts drops the impulse without
                        // any output.
                        if (segmentsPoints != null && segmentsPoints.Count > 0)
                        {
                            // Only the first part is used, so a point shared by several parts
                            // loads just one of them.
                            KeyValuePair<MemberPart2D, IList<ISegment2D>> firstSegment = segmentsPoints.First();

                            // The parts are compared with !=, so a new free load is fetched
                            // whenever the part differs from the previous member-point impulse's
                            // part, even if this part was used earlier.
                            if (lastMemberPart != firstSegment.Key)
                            {
                                if (current_load != null)
                                {
                                    current_load.Dispose();
                                }

                                // The old free load is disposed first, so at most one free load is
                                // alive at a time.
                                current_load = GetMemberFreeLoad(firstSegment.Key);

                                // With no free load for the part, the impulse is skipped and
                                // lastMemberPart is cleared, so the next impulse fetches afresh
                                // whatever its part.
                                if (current_load == null)
                                {
                                    lastMemberPart = null;
                                    continue;
                                }

                                lastMemberPart = firstSegment.Key;
                            }
                            else if (current_load != null)
                            {
                                // When the same part's free load is reused, SetLoadCaseValue is
                                // called for all three components before new values are set. It is
                                // the same call that closes each component after its forces are
                                // collected below.
                                for (int i = 0; i < 3; i++)
                                {
                                    current_load.SetLoadCaseValue(i);
                                }
                            }

                            // The 2D node coordinate is lifted to a 3D point, which SetValue takes
                            // as the load position.
                            IPoint3D point3D = MathGeom.ToPoint3D(MathGeom.ToPoint(loadImpulse.Node.Coordinate));
                            LoadImpulse loadInEcentricity = SyneLin.DRDesign.Loading.LoadTransform.TransformLoadDRD2D(loadImpulse.Load, analysisSetup.LoadSetup);
                            // Only concentrated loads are shifted by eccentricity; moments keep
                            // their transformed values.
                            if (loadImpulse.LoadType == LoadType.Concentrated)
                            {
                                if (!MathMT.IsZero(loadImpulse.Eccentricity, 1e-6))
                                {
                                    System.Windows.Vector vectEccentricity = new System.Windows.Vector(loadInEcentricity.X, loadInEcentricity.Y);
                                    vectEccentricity = MathGeom.HomogenousTransform(vectEccentricity, loadImpulse.Eccentricity);
                                    loadInEcentricity.X = vectEccentricity.X;
                                    loadInEcentricity.Y = vectEccentricity.Y;
                                }
                            }

                            // Index 0, 1 and 2 selects the X, Y or Z component. The same index is
                            // passed to SetValue, GetForceInNodes and SetLoadCaseValue, so each
                            // component is handled on its own.
                            for (int i = 0; i < 3; i++)
                            {
                                double load3DValue = 0.0;

                                switch (i)
                                {
                                    case 0:
                                        load3DValue = loadInEcentricity.X;
                                        break;
                                    case 1:
                                        load3DValue = loadInEcentricity.Y;
                                        break;
                                    case 2:
                                        load3DValue = loadInEcentricity.Z;
                                        break;
                                }

                                // Components within 1e-9 of zero are skipped entirely, including
                                // the SetLoadCaseValue call at the end. For example, a load of (0,
                                // -10, 0) runs only index 1.
                                if (MathMT.IsZero(load3DValue, 1e-9))
                                {
                                    continue;
                                }

                                current_load.SetValue(point3D, load3DValue, i);

                                // Gets the nodal values the free load produces for component i.
                                // Entries within 1e-5 are then filtered out by IsNonZero, which
                                // uses the same tolerance.
                                IList<ForceInNode> forces = current_load.GetForceInNodes(i, 1e-5);

                                if (loadImpulse.LoadType == LoadType.Concentrated)
                                {
                                    foreach (var force in forces)
                                    {
                                        if (!force.IsNonZero(1e-5))
                                        {
                                            continue;
                                        }

                                        // The solver load case is stamped on each force before it
                                        // is added.
                                        force.LoadCase = loadCase.LoadCase;

                                        loadCase.ForcesInNode.Add(force);
                                    }
                                }

                                // For a moment impulse the nodal values are reused as moments: Vx,
                                // Vy and Vz are copied into Mx, My and Mz of a new MomentInNode on
                                // the same node. Unlike the node branches, the X and Y components
                                // also pass through here when they are non-zero.
                                if (loadImpulse.LoadType == LoadType.Moment)
                                {
                                    foreach (var force in forces)
                                    {
                                        if (!force.IsNonZero(1e-5))
                                        {
                                            continue;
                                        }

                                        MomentInNode momentInNode = new MomentInNode();
                                        momentInNode.NodeId = force.NodeId;
                                        momentInNode.LoadCase = loadCase.LoadCase;
                                        momentInNode.Mx = force.Vx;
                                        momentInNode.My = force.Vy;
                                        momentInNode.Mz = force.Vz;

                                        loadCase.MomentsInNode.Add(momentInNode);
                                    }
                                }

                                // Called once the forces of component i are collected, before the
                                // next component is processed.
                                current_load.SetLoadCaseValue(i);
                            }
                        }
                    }
                }
            }

            // Disposes the free load left by the last member-point impulse. It is null when no
            // impulse reached the member branch or when the last fetch returned null.
            if (current_load != null)
            {
                current_load.Dispose();
            }
        }
    }
}
