/*
 * Turns a rebar's stirrup patterns into bar positions and 3D stirrup geometry, and splits a design
 * member into reinforced-section regions. ProjectRebarStirrupsToRebarParentElement converts each
 * pattern's start, end, step and alignment into relative locations along the parent element and
 * hands them to ProjectReferenceLCSysAtPath for local coordinate systems.
 * ConvertRebarSturrupsToRebarStirrupGeometry builds the stirrup polyline and runs that projection
 * over the parent's path lengths. It then filters the locations against the external parts pattern
 * and creates a stirrup geometry for each location kept. CreateElement1DRegions walks the member's
 * 1D elements in order and merges consecutive elements that share one section object into regions
 * measured as fractions of the member length.
 */
using System;
using System.Collections.Generic;
using CI.Common.Services.Geometry;
using CI.Geometry3D;
using CI.Material;
using CI.Section.CentralStressState;
using CI.Section.CentralStressState.Max2018;
using CI.Section.ReinforcedSection.Max2018;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Outputs are nested first by pattern, then by the lists ProjectReferenceLCSysAtPath
        /// returns for that pattern. rebarParentElementDistancesAlongPath is read only for its last
        /// entry, which is taken as the total path length.
        /// </summary>
        public static void ProjectRebarStirrupsToRebarParentElement(IRebarStirrupPatternCollection rebarStirrupsPatterns, IRebarParentElementBase rebarParentElement,
           List<double> rebarParentElementDistancesAlongPath,
           out List<List<List<LCSysAtPath>>> rebarStirrupsLCSysPerPatterns, out List<List<List<double>>> rebarStirrupsRelativeLocationAlongPath)
        {
            // Outputs are created before the guards, so every early return leaves empty lists
            // rather than null.
            rebarStirrupsLCSysPerPatterns = new List<List<List<LCSysAtPath>>>();
            rebarStirrupsRelativeLocationAlongPath = new List<List<List<double>>>();

            if (rebarStirrupsPatterns == null || rebarStirrupsPatterns.Count <= 0)
            {
                return;
            }

            if (rebarParentElement == null)
            {
                return;
            }

            if (rebarParentElementDistancesAlongPath == null || rebarParentElementDistancesAlongPath.Count <= 0)
            {
                return;
            }

            // The last cumulative distance is the total length; every location below is divided by
            // it to become a fraction of the path.
            double totalParentElementLength = rebarParentElementDistancesAlongPath[rebarParentElementDistancesAlongPath.Count - 1];

            // A near-zero length would make the divisions below meaningless, so nothing is
            // produced.
            if (Math.Abs(totalParentElementLength) <= 1E-9)
            {
                return;
            }

            double b = 0;
            double e = 0;



            // Each pattern that completes adds exactly one entry to each output, so output indices
            // match pattern indices.
            for (int p = 0; p < rebarStirrupsPatterns.Count; p++)
            {
                IRebarStirrupPattern rebarStirrupPattern = rebarStirrupsPatterns[p];

                List<double> rebarStirrupsDistancesAlongPatternPath = new List<double>();

                // b start, e end
                b = rebarStirrupPattern.StartLocation;
                e = rebarStirrupPattern.EndLocation;

                // For relative patterns b and e are fractions, so the length is scaled to absolute
                // units to be comparable with Step.
                double patternLength = e - b;

                if (rebarStirrupPattern.IsRelative)
                {
                    patternLength *= totalParentElementLength;
                }

                // Middle and CenterCenter spread bars from the midpoint toward both ends, so the
                // count is taken over half the span. CenterCenter also removes half a step because
                // its first bars sit half a spacing either side of the midpoint.
                if (rebarStirrupPattern.Alignment == RebarStirrupPatternAlignment.Middle)
                {
                    patternLength *= 0.5;
                }
                else if (rebarStirrupPattern.Alignment == RebarStirrupPatternAlignment.CenterCenter)
                {
                    patternLength *= 0.5;
                    patternLength -= 0.5 * rebarStirrupPattern.Step;
                }

                // Get rebarCount

                int rebarCount = 0;
                double distanceBetweenRebars = 0;

                // A zero step leaves rebarCount at zero, which skips the loops and the end bars
                // below.
                if (!MathConstants.IsZero(rebarStirrupPattern.Step))
                {
                    // Floor keeps the real spacing at or above Step. Example: absolute b = 0, e =
                    // 1.0, parent length 2.0, Step 0.3 and Start alignment give a length of 1.0
                    // and a count of floor(3.33) = 3.
                    rebarCount = (int) Math.Floor(patternLength / rebarStirrupPattern.Step);
                }

                if (rebarCount != 0)
                {
                    // The spacing is widened so the count fills the span exactly, then divided by
                    // the parent length to make it relative. Continuing the example: 1.0 / 3 / 2.0
                    // = 0.1667, and the Start branch yields 0 (only with StartOffset), 0.1667,
                    // 0.3333 and finally e / 2.0 = 0.5.
                    distanceBetweenRebars = patternLength / rebarCount / totalParentElementLength;
                }

                double locationAlongPatternPath = 0;
                // Despite the name, the list is never sorted here; Middle and CenterCenter append
                // entries alternately above and below the midpoint.
                double locationAlongPatternPathToSort = 0;

                // Start walks forward from b. The loop stops one bar short of rebarCount because
                // the bar at e is added separately, and b plus rebarCount spacings lands on e.
                if (rebarStirrupPattern.Alignment == RebarStirrupPatternAlignment.Start)
                {
                    locationAlongPatternPath = b;

                    // Absolute locations are converted to fractions; relative ones already are
                    // fractions.
                    if (!rebarStirrupPattern.IsRelative)
                    {
                        locationAlongPatternPath /= totalParentElementLength;
                    }

                    // StartOffset decides whether the bar at the starting end itself is kept.
                    if (rebarStirrupPattern.StartOffset)
                    {
                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                    }

                    for (int i = 1; i < rebarCount; i++)
                    {
                        locationAlongPatternPath += distanceBetweenRebars;
                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                    }

                    if (rebarCount > 0)
                    {
                        // add last
                        locationAlongPatternPath = e;

                        if (!rebarStirrupPattern.IsRelative)
                        {
                            locationAlongPatternPath /= totalParentElementLength;
                        }

                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                    }

                }
                else if (rebarStirrupPattern.Alignment == RebarStirrupPatternAlignment.End)
                {
                    // End mirrors Start, stepping backward from e toward b by the same relative
                    // spacing.
                    locationAlongPatternPath = e;

                    if (!rebarStirrupPattern.IsRelative)
                    {
                        locationAlongPatternPath /= totalParentElementLength;
                    }

                    if (rebarStirrupPattern.StartOffset)
                    {
                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                    }

                    for (int i = 1; i < rebarCount; i++)
                    {
                        locationAlongPatternPath -= distanceBetweenRebars;
                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                    }

                    // With End alignment the bar at e is added only when StartOffset is set. The
                    // bar at b is always added once the count is positive.
                    if (rebarCount > 0)
                    {
                        // Add last 
                        locationAlongPatternPath = b;

                        if (!rebarStirrupPattern.IsRelative)
                        {
                            locationAlongPatternPath /= totalParentElementLength;
                        }

                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                    }
                }
                else if (rebarStirrupPattern.Alignment == RebarStirrupPatternAlignment.Middle)
                {
                    // Middle places a bar at the midpoint and then pairs of bars at equal
                    // distances either side. Example: absolute b = 0, e = 2.0, parent length 2.0
                    // and Step 0.3 give a half length of 1.0, a count of 3 and a spacing of
                    // 0.1667. The entries are 0.5, 0.6667, 0.3333, 0.8333 and 0.1667, then 1.0
                    // and, with StartOffset, 0.
                    double startValue = 0.5 * (b + e);

                    if (!rebarStirrupPattern.IsRelative)
                    {
                        startValue /= totalParentElementLength;
                    }

                    locationAlongPatternPath = startValue;

                    // secondLocation tracks the lower side while locationAlongPatternPath tracks
                    // the upper side.
                    double secondLocation = locationAlongPatternPath;

                    locationAlongPatternPathToSort = locationAlongPatternPath;
                    rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);

                    for (int i = 1; i < rebarCount; i++)
                    {
                        locationAlongPatternPath += distanceBetweenRebars;
                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);

                        secondLocation -= distanceBetweenRebars;
                        locationAlongPatternPathToSort = secondLocation;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                    }

                    if (rebarCount > 0)
                    {
                        // Add last
                        locationAlongPatternPath = e;

                        if (!rebarStirrupPattern.IsRelative)
                        {
                            locationAlongPatternPath /= totalParentElementLength;
                        }

                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);

                        // Here StartOffset governs the bar at b; the bar at e is always added when
                        // the count is positive.
                        if (rebarStirrupPattern.StartOffset)
                        {
                            locationAlongPatternPath = b;

                            if (!rebarStirrupPattern.IsRelative)
                            {
                                locationAlongPatternPath /= totalParentElementLength;
                            }

                            locationAlongPatternPathToSort = locationAlongPatternPath;
                            rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                        }
                    }
                }
                else if (rebarStirrupPattern.Alignment == RebarStirrupPatternAlignment.CenterCenter)
                {
                    // CenterCenter puts no bar at the midpoint; the first pair sits half a spacing
                    // either side of it. When rebarCount is zero the spacing stays zero and both
                    // of these first entries equal the midpoint.
                    double startValue = 0.5 * (b + e);

                    if (!rebarStirrupPattern.IsRelative)
                    {
                        startValue /= totalParentElementLength;
                    }

                    locationAlongPatternPath = startValue;

                    double firstLocation = locationAlongPatternPath;

                    locationAlongPatternPath += (0.5 * distanceBetweenRebars);

                    locationAlongPatternPathToSort = locationAlongPatternPath;
                    rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);

                    firstLocation -= (0.5 * distanceBetweenRebars);

                    locationAlongPatternPathToSort = firstLocation;
                    rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);

                    // Each pass adds one bar on each side, so the pair above and this loop give 2
                    // × rebarCount entries before the end bars.
                    for (int i = 1; i < rebarCount; i++)
                    {
                        locationAlongPatternPath += distanceBetweenRebars;

                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);

                        firstLocation -= distanceBetweenRebars;

                        locationAlongPatternPathToSort = firstLocation;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                    }

                    if (rebarCount > 0)
                    {
                        // Add last
                        locationAlongPatternPath = e;

                        if (!rebarStirrupPattern.IsRelative)
                        {
                            locationAlongPatternPath /= totalParentElementLength;
                        }

                        locationAlongPatternPathToSort = locationAlongPatternPath;
                        rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);

                        if (rebarStirrupPattern.StartOffset)
                        {
                            locationAlongPatternPath = b;

                            if (!rebarStirrupPattern.IsRelative)
                            {
                                locationAlongPatternPath /= totalParentElementLength;
                            }

                            locationAlongPatternPathToSort = locationAlongPatternPath;
                            rebarStirrupsDistancesAlongPatternPath.Add(locationAlongPatternPathToSort);
                        }
                    }
                }
                else
                {
                    // Any alignment other than the four handled above ends the whole call with a
                    // plain Exception.
                    throw new Exception();
                }


                List<List<LCSysAtPath>> rebarStirrupsLCSysAtPath_;
                List<List<double>> rebarStirrupsRelativeLocationAlongPath_;

                // The relative locations and the total length are handed over; what comes back is
                // appended unchanged for this pattern.
                ProjectReferenceLCSysAtPath(rebarStirrupsDistancesAlongPatternPath,
                       rebarParentElement, totalParentElementLength,
                       out rebarStirrupsLCSysAtPath_, out rebarStirrupsRelativeLocationAlongPath_);

                rebarStirrupsLCSysPerPatterns.Add(rebarStirrupsLCSysAtPath_);
                rebarStirrupsRelativeLocationAlongPath.Add(rebarStirrupsRelativeLocationAlongPath_);


            }
        }

        #region Common functions

        /// <summary>
        /// Convenience overload with no hooks, no bend, a zero bend radius and a 1.0 degree bend
        /// arc step.
        /// </summary>
        public static void ConvertRebarSturrupsToRebarStirrupGeometry(IRebarStirrups rebarStirrups, bool offsideSamePoints, ref double offsideValueSum, double stepAngleDeg, IList<IRebarPatternBase> existingPartsPattern,
            out List<IRebarStirrupGeometry> rebarStirrupsOut)
        {
            ConvertRebarSturrupsToRebarStirrupGeometry(rebarStirrups, offsideSamePoints, ref offsideValueSum, stepAngleDeg, existingPartsPattern,false, false, 0, 1.0, out rebarStirrupsOut);
        }

        /// <summary>
        /// Returns an empty list when the stirrups, their polyline or the stirrup polyline is
        /// missing. Otherwise it yields one geometry when there are no patterns, or one for each
        /// pattern location that passes the external-parts check.
        /// </summary>
        public static void ConvertRebarSturrupsToRebarStirrupGeometry(IRebarStirrups rebarStirrups, bool offsideSamePoints, ref double offsideValueSum, double stepAngleDeg, IList<IRebarPatternBase> existingPartsPattern,
           bool addHooks, bool addBend, double radiusBendAll, double arcStepAngleBendDeg,out List<IRebarStirrupGeometry> rebarStirrupsOut)
        {
            rebarStirrupsOut = new List<IRebarStirrupGeometry>();

            if (rebarStirrups == null)
            {
                return;
            }

            IRebarPolyLine3D vertex = NorriVio.GetRebarPolyLine3DFromStirrups(NorriVio.GetVertex(rebarStirrups));

            IRebarParentElementBase rebarParentElemTemp = NorriVio.GetRebarParentElementFromStirrups(rebarStirrups);

            if (vertex == null)
            {
                return;
            }

            // Stays zero without a parent element. diametr is also used below as the length
            // argument of the projection and as the scale for locationAlongX.
            double diametr = 0;

            if (rebarParentElemTemp != null)
            {
                diametr = rebarParentElemTemp.DiameterRebar;
            }


            // offsideValueSum is passed on by reference, so any change made by GetStirrupPolyLine
            // reaches the caller's running total.
            IPolyLine3D stirrupPolyLine = NorriVio.GetStirrupPolyLine(NorriVio.GetVertex(rebarStirrups), offsideSamePoints, rebarStirrups.OffsetLeft, rebarStirrups.OffsetRight, ref offsideValueSum, stepAngleDeg, addHooks, addBend, radiusBendAll, arcStepAngleBendDeg);
            

            if (stirrupPolyLine == null)
            {
                return;
            }

            // Without patterns, a single stirrup is made at location 0.0.
            if (rebarStirrups.PatternList == null || rebarStirrups.PatternList.Count == 0)
            {

                List<double> distancesAlongRebar = new List<double>();
                distancesAlongRebar.Add(0.0);

                List<List<LCSysAtPath>> rebarStirrupsLCSysAtPathOut;
                List<List<double>> rebarStirrupsRelativeLocationAlongPathOut;

                StructuralModelTools.Reinforcement3DOperations.ProjectReferenceLCSysAtPath(distancesAlongRebar,
                    rebarParentElemTemp, diametr,
                   out rebarStirrupsLCSysAtPathOut, out rebarStirrupsRelativeLocationAlongPathOut);

                IPolyLine3D vertexPolyLine = null;
                if (NorriVio.GetVertex(rebarStirrups) != null)
                {
                    vertexPolyLine = NorriVio.ConvertToPolyLine3D(NorriVio.GetRebarPolyLine3DFromStirrups(NorriVio.GetVertex(rebarStirrups)));
                }

                // Only the first coordinate system of the first returned list is used. If the
                // projection returns a null list, the matrix stays null and is passed on as null.
                IMatrix44 firstMatrix = null;
                if (rebarStirrupsLCSysAtPathOut != null)
                {
                    List<LCSysAtPath> lcsForFirstPattern = rebarStirrupsLCSysAtPathOut[0];
                    if (lcsForFirstPattern != null)
                    {
                        LCSysAtPath lcsAtFirstPath = lcsForFirstPattern[0];
                        if (lcsAtFirstPath != null)
                        {
                            firstMatrix = lcsAtFirstPath.GeomLCSys;
                        }
                    }
                }

                IMatrix44 offsetMatrix = firstMatrix;

                rebarStirrupsOut.Add(NorriVio.CreateRebarStirrupGeometry(vertexPolyLine, stirrupPolyLine, 0, offsetMatrix));

                return;

            }

            List<IRebarPoint3D> bendsList;
            List<double> lengths;
            // lengths feeds the pattern projection as the cumulative distances along the parent,
            // and its last entry becomes the total length there.
            NorriVio.GetListOfRebarStirrupGeometryAlongEachRebarSerie(rebarParentElemTemp, stepAngleDeg, out bendsList, out lengths);



            List<List<List<LCSysAtPath>>> rebarStirrupsLCSysAtPath;
            List<List<List<double>>> rebarStirrupsRelativeLocationAlongPath;

            // If this returns early, its outputs are empty and the loop below adds nothing.
            Reinforcement3DOperations.ProjectRebarStirrupsToRebarParentElement(rebarStirrups.PatternList, rebarParentElemTemp,
                lengths,
                out rebarStirrupsLCSysAtPath, out rebarStirrupsRelativeLocationAlongPath);

            IList<IRebarPatternBase> extPartsPattern;

            NorriVio.GetExternalPartsPattern(existingPartsPattern, diametr, out extPartsPattern);

            // i indexes both the projection results and PatternList, which line up because the
            // projection adds one entry per pattern.
            for (int i = 0; i < rebarStirrupsLCSysAtPath.Count; i++)
            {
                List<List<LCSysAtPath>> lcsysAtPatternsToPath = rebarStirrupsLCSysAtPath[i];

                List<List<double>> distanceOfPatternsToPath = rebarStirrupsRelativeLocationAlongPath[i];

                Vector3D currentRebarVector = NorriVio.GetCenterLine(rebarStirrups.PatternList[i]);
                // The stirrup polyline is offset by the pattern's center line once per pattern and
                // shared by all of that pattern's locations.
                IPolyLine3D rebarVertex = NorriVio.GetOffsetRebar(stirrupPolyLine, currentRebarVector);

                for (int j = 0; j < lcsysAtPatternsToPath.Count; j++)
                {

                    List<LCSysAtPath> lcsysAtPathAtlength = lcsysAtPatternsToPath[j];

                    List<double> distanceAlongPath = distanceOfPatternsToPath[j];

                    for (int k = 0; k < lcsysAtPathAtlength.Count; k++)
                    {
                        IMatrix44 matrix = NorriVio.GetGeomLcs(lcsysAtPathAtlength[k]);

                        double distance = distanceAlongPath[k];

                        // The relative location is scaled by diametr before the position check
                        // against the external parts pattern; locations that fail the check
                        // produce no geometry.
                        double locationAlongX = distance * diametr;

                        if (NorriVio.CheckOfPosition(extPartsPattern, locationAlongX))
                        {
                            IPolyLine3D rebarVertexOffset = NorriVio.GetRebarPolyLine3DInRebarLcs(rebarVertex, matrix);

                            // The stored distance is the relative one, not locationAlongX.
                            rebarStirrupsOut.Add(NorriVio.CreateRebarStirrupGeometry(rebarVertex, rebarVertexOffset, distance, matrix));
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Regions are expressed as fractions of LengthOfMember, built from cumulative element
        /// lengths in the order the members and sub-elements are stored.
        /// </summary>
        public static void CreateElement1DRegions(DesignMemberWrapper designMemberHelper,
           out List<ReinforcedSectionRegion> element1DRegions)
        {
            element1DRegions = new List<ReinforcedSectionRegion>();

            double startOffset = 0;

            double lengthMember = designMemberHelper.LengthOfMember();

            ReinforcedSectionRegion lastRegion = null;
            bool addNew = false;

            for (int i = 0; i < designMemberHelper.FEM().Member1DCollection.Count; i++)
            {
                IMember1D member1D = designMemberHelper.FEM().Member1DCollection[i] as IMember1D;

                IList<IElement1D> element1DList = member1D.SubNodes();
                for (int j = 0; j < element1DList.Count; j++)
                {
                    IElement1D element1DCNC = element1DList[j];

                    double length = element1DCNC.GetElementInformation().ElementLength;

                    addNew = false;

                    if (lastRegion != null)
                    {
                        // The object casts force a reference comparison, so only the very same
                        // section instance counts as a match. Only the most recently created
                        // region is checked, so a section that reappears after a different one
                        // starts a new region.
                        if ((object)lastRegion.Region.ReinfConcrSect == (object)element1DCNC.ReinfConcrSect)
                        {
                            addNew = true;
                        }
                    }

                    if (addNew)
                    {
                        // Merging only moves the end; the region keeps the section and rebar
                        // arrays built for its first element, even when later elements belong to
                        // another member. Example: lengths 2, 3 and 5 in a member of length 10,
                        // with sections A, A and B, give A over 0 to 0.5 and B over 0.5 to 1.0.
                        lastRegion.PosEnd = (startOffset + length) / lengthMember;

                    }
                    else
                    {
                        ReinfSection reinfConcrSect =
                            ReinfSectionFactory.CreateReinforcedConcreteSection(element1DCNC.ReinfConcrSect);
                        // The rebar arrays come from the member that owns the element, not from
                        // the element itself.
                        reinfConcrSect.AddRebarArray(
                            RebarArrayUtils.ConvertRebarProperties(member1D.RebarProperties()));

                        ReinforcedSectionRegion element1DRegion =
                            StructuralModelTools.Reinforcement3DOperations.CreateReinforcedSectionRegion(true,
                                startOffset / lengthMember, (startOffset + length) / lengthMember,
                                reinfConcrSect);

                        element1DRegions.Add(element1DRegion);

                        lastRegion = element1DRegion;
                    }


                    // Advances in both branches so the next element starts where this one ends.
                    startOffset += length;
                }
            }
        }

        #endregion
    }
}
