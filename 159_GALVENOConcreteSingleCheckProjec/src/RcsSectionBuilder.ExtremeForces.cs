/*
 * Works out where check sections of a design member lie, using per-stage green zones of critical
 * positions, and recomputes extremes whose sections fall on limited positions.
 * FindSectionLocations merges the critical points of every stage for the first zone's design
 * member. It clips them to the span from the first zone's start to the last zone's end, in scaled
 * global coordinates, and maps each start and end point to a target member and global coordinate.
 * CollectExtremeInternalForces marks forces that sit on a limitation at their combination's
 * highest active stage. It then rebuilds extremes of those types from the unlimited forces and
 * appends them to the caller's list. Both methods read the same shape: design member to green
 * zones, looked up by stage index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using App.Holders;
using CI.Common.CheckMember;
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject.Factory;
using CI.ConcreteResults;
using CI.Loading;
using CI.MathConstants;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.Services.Common.Primitives;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Instances;
using PrideZa.Diagnostics;


namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	public partial class RcsSectionBuilder
	{
        /// <summary>
        /// Returns null unless greens is non-null, memberZones has a zone and the first zone's
        /// design member has an entry in greens; otherwise it returns a list, possibly empty, of
        /// (member, global coordinate, Start or End) tuples. Only the first zone's design member is
        /// looked up, while the clipping span is taken from the first and last zones.
        /// </summary>
        private static IList<Tuple<IMember1D, double, SectionLocation>> FindSectionLocations(IServiceInputParam serviceInput, IDictionary<IDesignMember, IDictionary<int, GreenZones>> greens, MemberZoneCollection memberZones, DesignMemberWrapper designMemberWrapper)
        {
            IDictionary<int, GreenZones> memberGreens;
            double start, end;
            double globalStart, globalEnd;
            IList<Tuple<IMember1D, double, SectionLocation>> result = null;
            if (greens != null)
            {
                var zone = memberZones.Zones.FirstOrDefault();
                if (zone != null)
                {
                    IDesignMember designMember = serviceInput.DesignModel.GetDesignMember(zone.DesignMemberId);
                    if (greens.TryGetValue(designMember, out memberGreens))
                    {
                        IList<LimitPoint> criticalPositions = new List<LimitPoint>();
                        // The first stage's merged points seed the list directly; each later
                        // stage's points are passed to GreenZones.AppendPoint together with the
                        // list built so far.
                        bool first = true;
                        foreach (var greenZone in memberGreens.Values)
                        {
                            var pos = greenZone.MergedPoints;
                            if (first)
                            {
                                foreach (var position in pos)
                                {
                                    criticalPositions.Add(new LimitPoint(position));
                                }
                                first = false;
                            }
                            else
                            {
                                foreach (var position in pos)
                                {
                                    GreenZones.AppendPoint(position, criticalPositions);
                                }
                            }
                        }

                        // With no critical points the result stays null rather than an empty list.
                        if (criticalPositions.Count > 0)
                        {
                            //added end sections of members in critical positions
                            zone = memberZones.Zones[0]; // Start of the first zone
                            // Get global coordinates
                            double startGlobal = designMemberWrapper.GetGlobalCoord(zone.DesignMemberId, zone.StartSide) * designMemberWrapper.GlobalScale;

                            zone = memberZones.Zones.Last(); // End of the last zone
                            double endGlobal = designMemberWrapper.GetGlobalCoord(zone.DesignMemberId, zone.EndSide) * designMemberWrapper.GlobalScale;

                            result = new List<Tuple<IMember1D, double, SectionLocation>>();
                            foreach (LimitPoint position in criticalPositions)
                            {
                                // Stops at the first point whose Location lies beyond endGlobal
                                // and returns what was collected so far, so later points are not
                                // examined.
                                if (MathUtils.IsGreater(position.Location, endGlobal, 1e-10))
                                {
                                    return result;
                                }

                                // Location is used as a section start and must lie inside the
                                // span, bounds included within 1e-10. For example, with a span of
                                // 0 to 5, a Location of 5.0 is kept, while 5.1 ends the loop at
                                // the check above.
                                if (MathUtils.IsGreaterOrEqual(position.Location, startGlobal, 1e-10) && MathUtils.IsLessOrEqual(position.Location, endGlobal, 1e-10))
                                {
                                    // The third argument is false here and true for the end lookup
                                    // below. A point that maps to no member adds nothing.
                                    IMember1D member = designMemberWrapper.FindTargetMemberAndSectionCoord(position.Location, false, false, out start, out globalStart, 1e-10);
                                    if (member != null)
                                    {
                                        result.Add(new Tuple<IMember1D, double, SectionLocation>(member, globalStart, SectionLocation.Start));
                                    }
                                }

                                // Magnitude is used as a section end and is checked independently
                                // of Location. For example, a Location below startGlobal with a
                                // Magnitude inside the span adds only an End tuple.
                                if (MathUtils.IsGreaterOrEqual(position.Magnitude, startGlobal, 1e-10))
                                {
                                    if (MathUtils.IsLessOrEqual(position.Magnitude, endGlobal, 1e-10))
                                    {
                                        IMember1D member = designMemberWrapper.FindTargetMemberAndSectionCoord(position.Magnitude, false, true, out end, out globalEnd, 1e-10);
                                        if (member != null)
                                        {
                                            result.Add(new Tuple<IMember1D, double, SectionLocation>(member, globalEnd, SectionLocation.End));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
      
        /// <summary>
        /// Some extremes was limited to lower than max active stages, so it should be computed again to get relevant values
        /// </summary>
        /// <param name="internalForcesExtremes"></param>
        /// <param name="internalForces"></param>
        /// <param name="criticalPositionsInDesignMemberZones"></param>
        private static void CollectExtremeInternalForces(IEnumerable<IInternalForce1DExtreme> internalForcesExtremes, IList<CheckCombiInternalForces1D> internalForces, IDictionary<IDesignMember, IDictionary<int, GreenZones>> criticalPositionsInDesignMemberZones)
        {
            // Stays null when no force hits a limitation, in which case the method changes
            // nothing.
            List<ExtremeType1D> extremeTypes = null;
            IDictionary<int, GreenZones> memberGreens;

            if (criticalPositionsInDesignMemberZones != null)
            {
                foreach (var internalForce in internalForces)
                {
                    if (criticalPositionsInDesignMemberZones.TryGetValue(internalForce.DesignMember, out memberGreens))
                    {
                        GreenZones green;
                        // Green zones are chosen by the highest active stage index of the force's
                        // combination; a member or stage without an entry is skipped.
                        if (memberGreens.TryGetValue(internalForce.OriginCombination.Combination.GetMaxActiveStageIndex(), out green))
                        {
                            IList<CheckLimitation> limitations;
                            // Forces lying on a limitation within 0.0001 of their target
                            // coordinate get those limitations and have their extreme type
                            // recorded.
                            if (green.HasLimitAt(internalForce.TargetSectionCoord, out limitations, 0.0001))
                            {
                                internalForce.SetNewLimitations(limitations);
                                if (extremeTypes == null)
                                {
                                    extremeTypes = new List<ExtremeType1D>();
                                }

                                // One entry is added per matching force, so a repeated extreme
                                // type yields repeated builders.
                                extremeTypes.Add(internalForce.ExtremeType);
                            }
                        }

                    }

                }
            }

            if (extremeTypes != null && extremeTypes.Count > 0)
            {
                IList<ExtremeTypeBuilder> builders = new List<ExtremeTypeBuilder>();
                foreach (var eType in extremeTypes)
                {
                    builders.Add(new ExtremeTypeBuilder(eType, 0, 1));
                }

                // get provider that has all intenal forces
                // I would like to reuse already existing internal forces
                IList<IInternalForce1DExtreme> ifForAllStages = new List<IInternalForce1DExtreme>();
                // Only CheckCombiInternalForces1D entries are considered. They must have green
                // data for their member and stage and no limitation at their coordinate; forces
                // without such an entry are left out entirely.
                foreach (var force1DExtreme in internalForcesExtremes.OfType<CheckCombiInternalForces1D>())
                {
                    if (criticalPositionsInDesignMemberZones.TryGetValue(force1DExtreme.DesignMember, out memberGreens))
                    {
                        GreenZones green;
                        if (memberGreens.TryGetValue(force1DExtreme.OriginCombination.Combination.GetMaxActiveStageIndex(), out green))
                        {
                            IList<CheckLimitation> limitations;
                            if (!green.HasLimitAt(force1DExtreme.TargetSectionCoord, out limitations, 0.0001))
                            {
                                ifForAllStages.Add(force1DExtreme);
                            }
                        }

                    }
                }

                // The extremes of the recorded types are rebuilt from the unlimited forces alone.
                var builder = new InternalForces1DExtremeBuilder(builders, ifForAllStages, true);
                builder.Create();
                var recalculatedExtremes = builder.Extremes;

                // find all checkCombi
                foreach (var force1DExtreme in recalculatedExtremes.OfType<CheckCombiInternalForces1D>())
                {
                    // The recomputed extremes go into the same list scanned above, so the caller
                    // ends up with both the re-limited forces and the new extremes.
                    internalForces.Add(force1DExtreme);
                }
            }
        }
    }

}
