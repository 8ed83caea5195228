/*
 * Converts 2D design loads and point supports into solver entities in the analysis model.
 * ApplyLoadImpulses2 turns point impulses on line segments into nodal forces and moments on the
 * node mapped to each segment, adding a transfer moment when the load acts away from the segment
 * start. DispatchPointSupport resolves a node for a point support through pointNodeLookup, then
 * pointNodes, then a fallback through the solver data, caches it in supportNodes and passes the
 * first node to CreateSupportLastNode. The spring, gap and PGap helpers take ids from a tracker,
 * register each entity under that id and append it to analysisModel's collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using AnalysisModel;
using AnalysisModel.IO.All;
using SyneLin.DRDesignCalculator.ErrorLogging;
using CI.Geometry2D;
using GALVENO.StructModel.Structure;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// Creates analysis model.
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Only PointLoadImpulseToLine2D items whose segment is a SegmentLine2D with an entry in
        /// segmentNodes contribute; any other impulse is skipped without a message. Results are
        /// appended to the load case's ForcesInNode and MomentsInNode lists.
        /// </summary>
        private void ApplyLoadImpulses2(SolverLoadCase solverLoadCase, IEnumerable<LoadImpulse2D> loadImpulses2D)
        {
            foreach (PointLoadImpulseToLine2D load in loadImpulses2D.OfType<PointLoadImpulseToLine2D>())
            {
                bool load2DIsAppliedInEccentricty = load.IsAnyNonconformityApplied(nonConformities);
                var segmentLine2D = load.Segment as SegmentLine2D;
                if (segmentLine2D != null)
                {
                    Node nodeDispatchPoint;
                    if (segmentNodes.TryGetValue(segmentLine2D,
                        out nodeDispatchPoint))
                    {
                        // A load acting anywhere other than the segment start is moved to the
                        // segment node, so it needs the extra moment added further down.
                        bool isDifferentAtPoint = load.AffectPoint != segmentLine2D.Start;
                        GALVENO.StructModel.Loading.LoadImpulse impulse = _LoadsToCalculationXcFixed(load.LoadSource, analysisSetup.CurrentAnalysisModelSetup);

                        if (load.LoadType == LoadType.Force)
                        {
                            // A non-zero Gravitation scales only X and Y, so impulse (0, -10) with
                            // gravitation 9.81 becomes (0, -98.1). A value within 1e-6 of zero
                            // leaves the impulse unscaled rather than zeroing it.
                            if (!load.Gravitation.DoubleNearZero(1e-06))
                            {
                                Vector direction = new Vector(impulse.X, impulse.Y);
                                direction *= load.Gravitation;
                                impulse.X = direction.X;
                                impulse.Y = direction.Y;
                            }
                            // A force node is written only when X or Y is non-negligible. Z is
                            // copied along with them but does not trigger a force on its own.
                            if (!impulse.X.DoubleNearZero(1e-06) || !impulse.Y.DoubleNearZero(1e-06))
                            {
                                var forceNode = new ForceInNode();
                                forceNode.Node = nodeDispatchPoint.Id;
                                forceNode.LoadCase = solverLoadCase.LoadCase;
                                forceNode.X = impulse.X;
                                forceNode.Y = impulse.Y;
                                forceNode.Z = impulse.Z;
                                forceNode.LoadCase = solverLoadCase.LoadCase;
                                solverLoadCase.ForcesInNode.Add(forceNode);

                            }

                            if (isDifferentAtPoint)
                            {
                                double dx, dy, mz;
                                var vecL = load.AffectPoint.Position;
                                dx = vecL.X - nodeDispatchPoint.X;
                                vecL = load.AffectPoint.Position;
                                dy = vecL.Y - nodeDispatchPoint.Y;
                                // This is the z component of r × F, with r running from the node
                                // to the affect point. Force (0, -10) applied 2 units right of the
                                // node (dx = 2, dy = 0) gives mz = -20.
                                mz = impulse.Y * dx - impulse.X * dy;//Moment sila,vzdalenost
                                if (!mz.DoubleNearZero(1e-06))
                                {
                                    var momentNode = new MomentInNode();
                                    momentNode.Node = nodeDispatchPoint.Id;
                                    momentNode.X = 0;
                                    momentNode.Y = 0;
                                    momentNode.Z = mz;
                                    momentNode.LoadCase = solverLoadCase.LoadCase;
                                    solverLoadCase.MomentsInNode.Add(momentNode);
                                }
                            }
                        }

                        // Moment loads are written only when Z is non-negligible. X and Y are
                        // copied as they are and get no gravitation scaling.
                        if (load.LoadType == LoadType.Moment)
                        {
                            if (!impulse.Z.DoubleNearZero(1e-06))
                            {
                                MomentInNode momentNode = new MomentInNode();
                                momentNode.Node = nodeDispatchPoint.Id;
                                momentNode.X = impulse.X;
                                momentNode.Y = impulse.Y;
                                momentNode.Z = impulse.Z;
                                momentNode.LoadCase = solverLoadCase.LoadCase;
                                solverLoadCase.MomentsInNode.Add(momentNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// absCoor is passed through by reference to GetNormal. The normal at the relative
        /// coordinate is scaled to unit length before AddCordAtNode uses it, and the method returns
        /// the node's Index.
        /// </summary>
        private int ApplySegmentOffset(Node nodeDispatchPoint, ISegment2D toLoadSegmentLineFrom, ref Point absCoor, double relativeCoorToLine)
        {
            Vector ecc = toLoadSegmentLineFrom.GetNormal(ref absCoor, relativeCoorToLine);
            ecc.Normalize();
            AddCordAtNode(nodeDispatchPoint, ecc);
            return nodeDispatchPoint.Index;
        }

        /// <summary>
        /// Enum members are visited in value order. A spring is created only where springDirection
        /// holds the member with true, and values must then hold the same key, otherwise the
        /// indexer throws. The returned ids follow creation order, and the list is empty when no
        /// direction is enabled.
        /// </summary>
        private IList<int> CreateSupportSprings(IDictionary<SupportDirrection, bool> springDirection, int lastNodeIndex, int indexStart, IDictionary<SupportDirrection, double> values)
        {
            // vypocet a pridani poctu springov.
            var listSpringsID = new List<int>();
            foreach (SupportDirrection item in Enum.GetValues(typeof(SupportDirrection)))
            {
                if (springDirection.ContainsKey(item))
                {
                    if (springDirection[item])
                    {
                        // Direction and Element both get the member's integer value plus one, so a
                        // member with value 2 yields direction 3.
                        var i = (int)item + 1;
                        var spring = new Spring();
                        spring.Direction = i;
                        spring.Node1 = lastNodeIndex;
                        spring.Element = i;
                        spring.Node2 = indexStart;
                        spring.SetSpring = values[item];
                        // The spring gets the tracker's next id and is registered under that id
                        // before it is added to the model.
                        spring.SupportID = bondCalculator.GetNextId();
                        bondCalculator.TryAdd(spring, spring.SupportID);
                        analysisModel.Springs.Add(spring);
                        listSpringsID.Add(spring.SupportID);
                    }
                }
            }

            return listSpringsID;
        }

        /// <summary>
        /// Links two node indices with a gap of type gapItem. Its Support id comes from the same
        /// tracker as the springs.
        /// </summary>
        private void CreateGap(int nodeindexStart, int nodeindexend, int gapItem)
        {
            var gap = new CGap();

            gap.Node1 = nodeindexStart;
            gap.Node2 = nodeindexend;
            gap.Type = gapItem;
            gap.Support = bondCalculator.GetNextId();
            bondCalculator.TryAdd(gap, gap.Support);
            analysisModel.Gaps.Add(gap);
        }
        /// <summary>
        /// PGaps are cached by exact double value, so values that differ only by rounding each
        /// create their own PGap. Pinf is always 1e-5, and the ids come from Tracer rather than
        /// bondCalculator.
        /// </summary>
        private int GetOrCreatePGapId(double value)
        {
            int p;
            if (!doubleIndices.TryGetValue(value, out p))
            {
                var n = new PGap();
                n.A = value;
                n.Pinf = 1e-5;
                n.Support = Tracer.GetNextId();
                Tracer.TryAdd(n, n.Support);
                analysisModel.PGaps.Add(n);
                p = n.Support;
                doubleIndices.Add(value, p);
            }


            return p;
        }

        private void DispatchPointSupport(Support2D support, IList<int> pointsToSupporID, bool ifOnlyHorizontal,
            bool disableSpring)
        {
            var pointSupport2D = support as PointSupport2D;
            if (pointSupport2D == null)
                return;


            bool isNonconformity = pointSupport2D.IsAnyNonconformityApplied(nonConformities);
            // The shared m_SyneLinPoints list is emptied on every call that passes the type check.
            m_SyneLinPoints.Clear();
            IList<Node> supportNodeList = null;

            // A node found in pointNodeLookup but no longer present in analysisModel.Nodes ends
            // the call without creating a support. An existing supportNodes entry for this support
            // is kept, not replaced.
            if (pointNodeLookup.ContainsKey(pointSupport2D.Point))
            {
                if (!analysisModel.Nodes.Contains(pointNodeLookup[pointSupport2D.Point]))
                    return;

                Node node = pointNodeLookup[pointSupport2D.Point];
                if (node == null)
                    return;

                if (!supportNodes.ContainsKey(support))
                {
                    var nodes = new List<Node>();
                    nodes.Add(node);
                    supportNodes.Add(support, nodes);
                }
            }
            else if (pointNodes.ContainsKey(pointSupport2D.Point))
            {
                // pointNodes is consulted only when pointNodeLookup has no entry, and it follows
                // the same rules.
                if (!analysisModel.Nodes.Contains(pointNodes[pointSupport2D.Point]))
                    return;

                Node node = pointNodes[pointSupport2D.Point];
                if (node == null)
                    return;

                if (!supportNodes.ContainsKey(support))
                {
                    var nodes = new List<Node>();
                    nodes.Add(node);
                    supportNodes.Add(support, nodes);
                }
            }

            // The fallback uses the node of the first SegmentLine2D in the solver data, regardless
            // of where the support's point lies. If that segment has no node in segmentNodes,
            // supportNodeList stays null and no support is created.
            if (!supportNodes.TryGetValue(support, out supportNodeList))
            {
                var segment = (model2D.Model.SolverData.FirstOrDefault(x => x is SegmentLine2D) as SegmentLine2D);
                if (segment != null)
                {
                    Node supremelyNode;
                    if (segmentNodes.TryGetValue(segment, out supremelyNode))
                    {
                        var b = new List<Node>();
                        b.Add(supremelyNode);
                        supportNodeList = b;
                        supportNodes.Add(support, supportNodeList);
                    }
                }
                else
                {
                    // BuildLinkNode is relied on to put an entry for this support into
                    // supportNodes, and the call returns when it has not done so.
                    SyneLin.DRDesign.Point2DLink link = model2D.Model.SolverData.FirstOrDefault(x => x is Point2DLink) as Point2DLink;
                    if (link != null)
                    {
                        System.Windows.Vector dif;
                        IList<MemberPart2D> result;
                        var lasNode = BuildLinkNode(link, ifOnlyHorizontal, disableSpring, out dif, out result);
                        if (!supportNodes.TryGetValue(support, out supportNodeList))
                            return;
                    }
                }
            }

            // Only the first node of the list is supported. A null pointsToSupporID selects the
            // overload that is passed -1 instead of an id list.
            if (supportNodeList != null && supportNodeList.Count() > 0)
            {
                if (pointsToSupporID == null)
                    CreateSupportLastNode(support, supportNodeList.ElementAt(0), -1, 0, null);
                else
                    CreateSupportLastNode(support, supportNodeList.ElementAt(0), pointsToSupporID, 0, null);
            }
        }
    }
}
