/*
 * Builds region objects along design members for reinforcement in two ways. For single rebars,
 * each rebar's geometries in each main layer (Hauptlage) get a start and end station: either read
 * from supplied relative positions or found by locating the polyline's endpoints on the member's
 * 1D members. The results are nested as rebar, then main layer, then geometry. For stirrup groups,
 * each stirrup pattern becomes a region on its own, or is intersected with every rebar pattern of
 * its group. The stirrup regions can then have their first and last entries snapped to the member
 * ends when they fall within a length tolerance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Creates reinforced section regions for list of rebar lines.
        /// </summary>
        /// <param name="rebars">List of triplets:
        /// 1.) Rebar line
        /// 2.) Rebar line geometry - list over Hauptlage
        /// 3.) List of poly lines with relative positions - list over Hauptlage</param>
        public static void CreateRebarSingleRegions(
            GALVENO.Services.Common.DesignMemberWrapper designMemberHelper,
            System.Collections.Generic.List<
                System.Tuple<
                    GALVENO.StructModel.Structure.IRebarSingle,
                    System.Collections.Generic.List<System.Collections.Generic.List<GALVENO.StructModel.Structure.IRebarSingleGeometry>>,
                    System.Collections.Generic.List<System.Collections.Generic.List<PolyLine3DRelativePositions>>>> rebars,
            out System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ReinforcedSectionRegionRebarSingle>>> regions
        )
        {
            // The out list is created before any early return, so callers always get a non-null,
            // possibly empty, result.
            regions = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ReinforcedSectionRegionRebarSingle>>>();

            if (designMemberHelper == null)
            {
                return;
            }

            // Stations found in absolute coordinates are divided by this scale further down, so
            // the method stops when the scale is relatively equal to the tiny constant.
            double unitScale = designMemberHelper.UnitScale;
            if (GALVENO.Utilities.Core.UtilsDouble.EqualsRelatively(unitScale, 0.000000001))
            {
                return;
            }

            // The cast uses "as", so model items that are not IMember1D stay in the list as null
            // entries rather than being filtered out. The list is passed as-is to the station
            // search below.
            System.Collections.Generic.List<GALVENO.StructModel.Structure.IMember1D> member1Ds = System.Linq.Enumerable
                .ToList(System.Linq.Enumerable.Select(designMemberHelper.DesignMember.Members, (System.Func<CI.DataModel.IModelItem, GALVENO.StructModel.Structure.IMember1D>)delegate (CI.DataModel.IModelItem m)
        {
            return m as GALVENO.StructModel.Structure.IMember1D;
        }));

            // No members, no regions
            if (member1Ds == null || member1Ds.Count <= 0)
            {
                return;
            }

            // The outer index does not map one-to-one onto regions. A null tuple or a null
            // geometry list adds nothing, so later rebars move up one slot in the output.
            for (int j = 0; j < rebars.Count; j++)
            {
                System.Tuple<GALVENO.StructModel.Structure.IRebarSingle, System.Collections.Generic.List<System.Collections.Generic.List<GALVENO.StructModel.Structure.IRebarSingleGeometry>>, System.Collections.Generic.List<System.Collections.Generic.List<PolyLine3DRelativePositions>>>
                    rebar = rebars[j];
                if (rebar != null)
                {
                    // The rebar line itself is only handed on to each created region as its design
                    // object.
                    GALVENO.StructModel.Structure.IRebarSingle designObject = rebar.Item1;
                    System.Collections.Generic.List<System.Collections.Generic.List<GALVENO.StructModel.Structure.IRebarSingleGeometry>> hauptlageList = rebar.Item2;
                    if (hauptlageList != null)
                    {
                        // Item3 is optional. When it is null, every station is found geometrically
                        // on the members instead of being read from relative positions.
                        System.Collections.Generic.List<System.Collections.Generic.List<PolyLine3DRelativePositions>> relativePositionsList
                            = rebar.Item3;
                        if (relativePositionsList != null)
                        {
                            // Geometries and relative positions are paired by main-layer index, so
                            // both outer lists must have the same length, or an ArgumentException
                            // is thrown.
                            if (hauptlageList.Count != relativePositionsList.Count)
                            {
                                // Inconsistency
                                throw new System.ArgumentException();
                            }
                        }

                        // Collects one inner list per non-null main layer of this rebar.
                        System.Collections.Generic.List<System.Collections.Generic.List<ReinforcedSectionRegionRebarSingle>> hauptLageRegions
                                = new System.Collections.Generic.List<System.Collections.Generic.List<ReinforcedSectionRegionRebarSingle>>();

                        for (int hauptLageIndex = 0; hauptLageIndex < hauptlageList.Count; hauptLageIndex++)
                        {
                            // Join HL and its geometry
                            System.Collections.Generic.List<GALVENO.StructModel.Structure.IRebarSingleGeometry> rebarSingleGeometries
                                = hauptlageList[hauptLageIndex];

                            // A null main layer is skipped without adding an empty list, so
                            // main-layer indices in the output can shift as well.
                            if (rebarSingleGeometries != null)
                            {
                                // Relative positions can be null
                                System.Collections.Generic.List<PolyLine3DRelativePositions> relativePositions = null;
                                if (relativePositionsList != null)
                                {
                                    // This entry is dereferenced for its Count right away, so when
                                    // Item3 is given, each of its per-layer lists must be
                                    // non-null.
                                    relativePositions = relativePositionsList[hauptLageIndex];
                                    // Number of geometries and poly lines must be equal
                                    if (rebarSingleGeometries.Count != relativePositions.Count)
                                    {
                                        throw new System.ArgumentException();
                                    }
                                }

                                // Geometries that yield no region are simply missing from this
                                // list, so its positions need not match the geometry indices.
                                System.Collections.Generic.List<ReinforcedSectionRegionRebarSingle> hauptLageSectionRegions
                                        = new System.Collections.Generic.List<ReinforcedSectionRegionRebarSingle>();

                                for (int hauptLageGeometryIndex = 0; hauptLageGeometryIndex < rebarSingleGeometries.Count; hauptLageGeometryIndex++)
                                {
                                    GALVENO.StructModel.Structure.IRebarSingleGeometry rebarSingleGeometry
                                            = rebarSingleGeometries[hauptLageGeometryIndex];
                                    // Null geometries are skipped, and so is the index check
                                    // against relative positions for that slot.
                                    if (rebarSingleGeometry != null)
                                    {
                                        PolyLine3DRelativePositions relativePositionForRegion = null;
                                        if (relativePositionsList != null)
                                        {
                                            // The relative positions for a geometry must hold one
                                            // entry per polyline element. Otherwise an
                                            // ArgumentException stops the whole call.
                                            relativePositionForRegion = relativePositions[hauptLageGeometryIndex];

                                            // Number of poly line segments and the number of 3DSegmentRelativePositions must be equal
                                            if (rebarSingleGeometry.PolyLine3D.Count != relativePositionForRegion.Count)
                                            {
                                                throw new System.ArgumentException();
                                            }
                                        }

                                        // Find stations at the start and end of each rebar
                                        int segmentsCount = rebarSingleGeometry.PolyLine3D.Segments3D.Count();

                                        // A polyline without segments has no start or end point,
                                        // so no region is made for it.
                                        if (segmentsCount > 0)
                                        {
                                            bool isStartRegionStationFound = false;

                                            CI.Geometry3D.IPoint3D pointInLineStart
                                                            = rebarSingleGeometry.PolyLine3D.Segments3D.ElementAt(0).StartPoint;

                                            double regionStartStation = 0;

                                            if (relativePositionForRegion != null)
                                            {
                                                isStartRegionStationFound = true;
                                                // A supplied relative start is used unchanged,
                                                // unlike a geometrically found station, which is
                                                // divided by unitScale. For example, a found
                                                // absolute station of 2.5 with unitScale 5 gives
                                                // 0.5.
                                                regionStartStation = relativePositionForRegion.Segments.ElementAt(0).UnitCoordinateStart;
                                            }
                                            else
                                            {
                                                // Find station of the point on the members
                                                double absoluteStartStation = 0;

                                                // Projects the first segment's start point onto the
                                                // member lines. When the point cannot be placed, the
                                                // start stays unfound and the geometry is later
                                                // dropped.
                                                if (StructuralModelTools.Geometry.ModelOperations3D.GetAbsoluteStationForPointInLineCoordinates(
                                                    member1Ds, pointInLineStart, out absoluteStartStation))
                                                {
                                                    isStartRegionStationFound = true;
                                                    regionStartStation = absoluteStartStation / unitScale;
                                                }
                                            }

                                            bool isEndRegionStationFound = false;

                                            CI.Geometry3D.IPoint3D pointInLineEnd
                                                            = rebarSingleGeometry.PolyLine3D.Segments3D.ElementAt(
                                                                segmentsCount - 1).EndPoint;

                                            double regionEndStation = 0;

                                            if (relativePositionForRegion != null)
                                            {
                                                isEndRegionStationFound = true;
                                                // The end station comes from the relative-position
                                                // segment at the same index as the last polyline
                                                // segment. This relies on the count check above
                                                // having matched the two lists.
                                                regionEndStation = relativePositionForRegion.Segments.ElementAt(segmentsCount - 1).UnitCoordinateEnd;
                                            }
                                            else
                                            {
                                                double absoluteEndStation = 0;

                                                // Same geometric search as for the start, using the
                                                // last segment's end point.
                                                if (StructuralModelTools.Geometry.ModelOperations3D.GetAbsoluteStationForPointInLineCoordinates(
                                                        member1Ds, pointInLineEnd,
                                                        out absoluteEndStation))
                                                {
                                                    isEndRegionStationFound = true;
                                                    regionEndStation = absoluteEndStation / unitScale;
                                                }
                                            }

                                            // Both stations must be found
                                            if (isStartRegionStationFound && isEndRegionStationFound)
                                            {
                                                if (!GALVENO.Utilities.Core.UtilsDouble.EqualsRelatively(unitScale, 0.000000001))
                                                {
                                                    // Create region
                                                    ReinforcedSectionRegionRebarSingle rebarSingleRegion = CreateRebarSingleRegion(
                                                            true, regionStartStation, regionEndStation, designObject, rebarSingleGeometry);

                                                    // Calculate station at the rebar start
                                                    rebarSingleRegion.CalculateRebarStartStation(unitScale);

                                                    hauptLageSectionRegions.Add(rebarSingleRegion);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Added even when empty, as long as the main layer's geometry list
                                // was non-null.
                                hauptLageRegions.Add(hauptLageSectionRegions);
                            }
                        }

                        // One entry per rebar whose tuple and geometry list are both non-null.
                        regions.Add(hauptLageRegions);
                    }
                }
            }

        }

        /// <summary>
        /// Creates reinforced stirrup regions.
        /// </summary>
        public static void CreateRebarStirrupsRegions(
                GALVENO.Services.Common.DesignMemberWrapper designMemberHelper,
                System.Collections.Generic.IList<GALVENO.StructModel.Structure.IRebarStirrupGroup> rebarStirrupGroup,
                bool extendSmallStartEndRegions,
                out System.Collections.Generic.List<System.Collections.Generic.List<ReinforcedSectionRegionRebarStirrups>> regions
        )
        {
            // As with single rebars, the out list exists before any early return.
            regions = new System.Collections.Generic.List<System.Collections.Generic.List<ReinforcedSectionRegionRebarStirrups>>();

            // A null group list yields no regions. An empty list also yields none, because the
            // loop below never runs.
            if (rebarStirrupGroup == null)
            {
                return;
            }

            // designMemberHelper is dereferenced here without the null check the single-rebar
            // method makes.
            double unitScale = designMemberHelper.UnitScale;
            if (GALVENO.Utilities.Core.UtilsDouble.EqualsRelatively(unitScale, 0.000000001))
            {
                return;
            }

            using (System.Collections.Generic.IEnumerator<GALVENO.StructModel.Structure.IRebarStirrupGroup> enumerator = rebarStirrupGroup.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Each group produces exactly one inner list, even an empty one. So regions[i]
                    // corresponds to the i-th group, and this is the pairing the start and end
                    // correction below relies on.
                    GALVENO.StructModel.Structure.IRebarStirrupGroup stirrupGroup = enumerator.Current;

                    System.Collections.Generic.List<ReinforcedSectionRegionRebarStirrups> regionStirrups
                            = new System.Collections.Generic.List<ReinforcedSectionRegionRebarStirrups>();

                    System.Collections.Generic.IList<GALVENO.StructModel.Structure.IRebarPatternBase> rebarsInGroup = stirrupGroup.Rebars;

                    GALVENO.StructModel.Structure.IRebarStirrups stirrup = stirrupGroup.Stirrups;

                    // Every stirrup geometry pattern is handled separately, so one group can
                    // produce several regions.
                    GALVENO.StructModel.Structure.IRebarStirrupPatternCollection stirrupGeometryPatterns = stirrup.StirrupGeometryPatterns;
                    for (int j = 0; j < stirrupGeometryPatterns.Count; j++)
                    {
                        GALVENO.StructModel.Structure.IRebarStirrupPattern rebarStirrupPattern = stirrupGeometryPatterns[j];

                        // Without rebar patterns in the group, the stirrup pattern's own
                        // coordinates, smoothing flag and stirrups object define the region
                        // directly.
                        if (rebarsInGroup == null)
                        {
                            ReinforcedSectionRegionRebarStirrups rebarStirrupRegion = new ReinforcedSectionRegionRebarStirrups(
                                    rebarStirrupPattern.IsAbsoluteCoordinates, rebarStirrupPattern.UnitCoordinateStart,
                                    rebarStirrupPattern.UnitCoordinateEnd, rebarStirrupPattern.IsSmoothened, stirrup, null);

                            rebarStirrupRegion.CalculateRebarStartStation(unitScale);

                            regionStirrups.Add(rebarStirrupRegion);
                        }
                        else
                        {
                            // Intersect section coordinates with rebar line coordinates
                            ReinforcedSectionRegionBase sectionRegionStirrup
                                        = new ReinforcedSectionRegionBase(rebarStirrupPattern.IsAbsoluteCoordinates,
                                            rebarStirrupPattern.UnitCoordinateStart, rebarStirrupPattern.UnitCoordinateEnd);

                            sectionRegionStirrup.CalculateRebarStartStation(unitScale);

                            // Each non-null rebar pattern is intersected separately, so a stirrup
                            // pattern overlapping three rebar patterns yields up to three regions,
                            // in rebar-pattern order.
                            for (int steelLaminatePatternIndex = 0; steelLaminatePatternIndex < rebarsInGroup.Count; steelLaminatePatternIndex++)
                            {
                                GALVENO.StructModel.Structure.IRebarPatternBase steelLaminatePattern = rebarsInGroup[steelLaminatePatternIndex];
                                if (steelLaminatePattern != null)
                                {
                                    ReinforcedSectionRegionBase sectionRegionSteelLaminate
                                            = new ReinforcedSectionRegionBase(steelLaminatePattern.IsAbsoluteCoordinates,
                                                    steelLaminatePattern.UnitCoordinateStart, steelLaminatePattern.UnitCoordinateEnd);

                                    // Both operands get their start station computed from the same
                                    // unitScale before the intersection is taken.
                                    sectionRegionSteelLaminate.CalculateRebarStartStation(unitScale);

                                    // Get intersection of the stirrup region and the rebar region
                                    ReinforcedSectionRegionBase resultRegion
                                            = sectionRegionStirrup.GetIntersectionRegion(sectionRegionSteelLaminate);

                                    // A null result means no overlap, so nothing is added for this
                                    // rebar pattern.
                                    if (resultRegion != null)
                                    {
                                        // The coordinates and coordinate mode come from the
                                        // intersection, while the smoothing flag and stirrups
                                        // object still come from the stirrup pattern.
                                        ReinforcedSectionRegionRebarStirrups rebarStirrupRegion = new ReinforcedSectionRegionRebarStirrups(
                                                resultRegion.IsAbsoluteCoordinates, resultRegion.UnitCoordinateStart,
                                                resultRegion.UnitCoordinateEnd, rebarStirrupPattern.IsSmoothened, stirrup, null);

                                        rebarStirrupRegion.CalculateRebarStartStation(unitScale);

                                        regionStirrups.Add(rebarStirrupRegion);
                                    }
                                }
                            }
                        }
                    }

                    // The list for this group is appended whether or not any region was produced.
                    regions.Add(regionStirrups);
                }
            }

            // Correct small regions at start and end
            if (extendSmallStartEndRegions)
            {
                // Only the first and last region of each group's list are adjusted. When the list
                // holds one region, both checks apply to that same object.
                for (int index = 0; index < regions.Count; index++)
                {
                    System.Collections.Generic.List<ReinforcedSectionRegionRebarStirrups> regionOfDesignMember = regions[index];

                    if (regionOfDesignMember.Count > 0)
                    {
                        ReinforcedSectionRegionRebarStirrups regionStart = regionOfDesignMember[0];
                        ReinforcedSectionRegionRebarStirrups regionEnd = regionOfDesignMember[regionOfDesignMember.Count - 1];

                        // Is the stirrup start slightly shifted to the right?
                        double posStart = regionStart.UnitCoordinateStart;

                        // Regions flagged as absolute have their coordinate multiplied by
                        // unitScale before the comparisons, while the others are compared as
                        // stored.
                        if (regionStart.IsAbsoluteCoordinates)
                        {
                            posStart *= unitScale;
                        }

                        // Only a start lying after zero by no more than the region's
                        // LengthDeviation is moved. For example, a start of 0.02 with a deviation
                        // of 0.05 becomes 0.0, while a start of 0.08 stays.
                        if (posStart > 0.0)
                        {
                            if (GALVENO.Utilities.Core.UtilsDouble.Abs(posStart) <= GALVENO.Utilities.Core.UtilsDouble.Abs(regionStart.LengthDeviation))
                            {
                                // Yes. Set stirrup start to 0
                                regionStart.UnitCoordinateStart = 0.0;
                            }
                        }

                        double posEnd = regionEnd.UnitCoordinateEnd;

                        if (regionEnd.IsAbsoluteCoordinates)
                        {
                            posEnd *= unitScale;
                        }

                        // Is the stirrup end slightly shifted to the left?
                        if (posEnd < unitScale)
                        {
                            if (GALVENO.Utilities.Core.UtilsDouble.Abs(unitScale - posEnd) <= GALVENO.Utilities.Core.UtilsDouble.Abs(regionEnd.LengthDeviation))
                            {
                                // Yes. Set stirrup end to member end
                                if (regionEnd.IsAbsoluteCoordinates)
                                {
                                    // The snapped value depends on the coordinate mode: 1.0 for
                                    // regions flagged absolute and unitScale for the others.
                                    regionEnd.UnitCoordinateEnd = 1.0;
                                }
                                else
                                {
                                    regionEnd.UnitCoordinateEnd = unitScale;
                                }
                            }
                        }
                    }
                }
            }
        }

        public static void CreateRebarStirrupsRegions(
                GALVENO.Services.Common.DesignMemberWrapper dm,
                System.Collections.Generic.List<System.Collections.Generic.List<System.Tuple<GALVENO.StructModel.Structure.IRebarStirrups, GALVENO.StructModel.Structure.IRebarStirrupGeometry>>> rebars,
                ref System.Collections.Generic.List<System.Collections.Generic.List<ReinforcedSectionRegionRebarStirrups>> regions
        )
        {
        }
    }
}
