/*
 * Turns member-part regions of a 2D design model into reinforcement regions, and turns those
 * regions into connected reinforcement polylines. GetReinforcementRegions gives each region's
 * outer edges a cover reduction, asks the region for its reinforcement area and gathers the
 * results. CreateReinforcementPolyLines builds a base polyline from the insert points and passes
 * it to GetReinforcementPolyLines. That method chains each region's connection segments into
 * polylines, starting a new polyline wherever two segments do not meet.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ConcreteSetup;

using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesign
{
    public static partial class ReinforcementHelper
    {
        /// <summary>
        /// Returns null rather than an empty list when there are no member forces or no region
        /// gives a reinforcement area. edgeData is optional and adds more edge indices that get no
        /// cover reduction.
        /// </summary>
        internal static IList<IRegion2D> GetReinforcementRegions(IDRModel2D drModel, double cover, double lfrRoundingDelta, int memberPartType, bool maxReinfOnly, bool useDesignSections, bool excludeLineReinforcements, bool includeInnerHoles, MemberPartEdgeData edgeData = null)
        {

            var memberForces = drModel.GetMemberForcesOfMemberPartsByType(memberPartType, maxReinfOnly);
            if (memberForces == null) return null;

            var reinfRegions = new List<IRegion2D>();
            foreach (var memberForce in memberForces)
            {
                IList<IRegion2D> memberPartRegions;
                if (!useDesignSections)
                {
                    // Both branches give the same regions, but this branch iterates the stored
                    // list itself instead of a LINQ copy.
                    memberPartRegions = memberForce.Value;
                }
                else
                {
                    memberPartRegions = memberForce.Value.ToList();
                }
                foreach (var region in memberPartRegions)
                {
                    IList<double> reductions = null;
                    // The overload that takes memberPartType is used only for positive types. The
                    // indices it returns mark outer segments that get no cover reduction.
                    IList<int> edge = memberPartType > 0 ? GetEdgesArray(drModel, region.GetOuterPolyLine2D(), memberPartType) : GetEdgesArray(drModel, region.GetOuterPolyLine2D());
                    if (edgeData != null)
                    {
                        if (edge == null)
                        {
                            // A null edge list is replaced with an empty one so the edge-data
                            // indices can still be appended.
                            edge = new List<int>();
                        }
                        AppendEdgeTypesForRegionOuterPolyLine(edge, region.GetOuterPolyLine2D(), edgeData.MemberPartEdges, edgeData.PolyLineEdges);
                    }

                    if (!excludeLineReinforcements && edge != null)
                    {
                        if (edge.Count > 0)
                        {
                            // Gives one reduction per outer segment: 0 where the index is in the
                            // edge list, cover otherwise. For example, 4 segments with edges {1,3}
                            // and a cover of 0.03 give [0.03, 0, 0.03, 0]. When the edge list is
                            // empty, the reductions stay null.
                            reductions = new List<double>();
                            for (int i = 0; i < region.GetOuterPolyLine2D().GetSegments().Count(); i++)
                            {
                                reductions.Add(edge.Any(e => e == i) ? 0 : cover);
                            }
                        }
                    }

                    var reinfRegion = region.GetReinforcementRegion(reductions, cover, lfrRoundingDelta, excludeLineReinforcements, includeInnerHoles);
                    if (reinfRegion == null || reinfRegion.Count <= 0) continue;
                    reinfRegions.AddRange(reinfRegion);
                }
            }
            if (reinfRegions.Count <= 0) return null;
            return reinfRegions;
        }

        internal static IList<IPolyLine2D> CreateReinforcementPolyLines(IList<IRegion2D> cutRegions, IEnumerable<System.Windows.Point> insertLocation)
        {
            // A null or empty input gives null here, but GetReinforcementPolyLines itself returns
            // an empty list when there are no usable regions.
            if (cutRegions == null || cutRegions.Count == 0) return null;
            var sourcePolyLine = GetPolyLineFromPoint3DList(insertLocation);
            return GetReinforcementPolyLines(cutRegions, sourcePolyLine);
        }

        public static IList<IPolyLine2D> GetReinforcementPolyLines(IList<IRegion2D> reinfRegions,
                                                                     IPolyLine2D basePolyLine)
        {

            var reinfLines = new List<IPolyLine2D>();
            foreach (var region in reinfRegions)
            {
                var connectionLineSegments = GetConnectionLinesOfLongestInnerLineOfRegion(region, null, basePolyLine);
                if (connectionLineSegments == null || !(connectionLineSegments.Count > 0)) continue;
                var connectedPolyLine = new PolyLine2D();
                foreach (var connectionLineSegment in connectionLineSegments)
                {
                    // A segment whose start is within 1e-6 of the chain's last end extends the
                    // chain. Any other segment closes the chain and is left for the empty-chain
                    // branch below to start a new one.
                    if (connectedPolyLine.GetSegments().Count > 0)
                    {
                        if (Geometry2DHelper.EqualsWithDelta(
                            connectedPolyLine.GetSegments().LastOrDefault().To2D().GetLocation(),
                            connectionLineSegment.From2D().GetLocation(), 0.000001))
                        {
                            var connectionSegments = connectedPolyLine.GetSegments();
                            var lineSegment = new LineSegment2D();
                            lineSegment.SetLine2D(connectionLineSegment.To2D());
                            connectionSegments.Add(lineSegment);
                        }
                        else
                        {
                            reinfLines.Add(connectedPolyLine);
                            connectedPolyLine = new PolyLine2D();
                        }
                    }
                    // Also runs just after a chain is closed above, so the segment at the gap
                    // starts the new chain. For example, A→B, B→C, D→E give A-B-C and D-E.
                    if (connectedPolyLine.GetSegments().Count == 0)
                    {
                        connectedPolyLine.AppendSegments(connectionLineSegment.From2D());
                        var connectionSegments = connectedPolyLine.GetSegments();
                        var lineSegment = new LineSegment2D();
                        lineSegment.SetLine2D(connectionLineSegment.To2D());
                        connectionSegments.Add(lineSegment);
                    }
                }
                // Adds the last open chain of this region, since the loop only adds a chain when a
                // gap closes it.
                if (connectedPolyLine.GetSegments().Count > 0)
                {
                    reinfLines.Add(connectedPolyLine);
                }
            }
            return reinfLines;
        }
    }
}
