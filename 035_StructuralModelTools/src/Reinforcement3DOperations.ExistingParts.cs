/*
 * Cuts a rebar's sampled path into the pieces that lie within given ranges along it, and moves the
 * path's end points by the shape's extensions. ExtractExistingPartsFromRebarSingle first has
 * ConvertExistingPartsPatternToDistancesAlongPath turn each range into absolute distances. It then
 * walks the parent-element points with their distances and uses IsInsidePartPattern to find where
 * each range is entered and left, emitting one point list and one distance list per range. The
 * optional shape point list is indexed in parallel with the parent list and is cut at the same
 * distances. AddRebarExtensions works on its own and changes the first and last points of one list
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace StructuralModelTools
{
    using CI.Geometry3D;
    using GALVENO.StructModel.Geometry;
    using GALVENO.StructModel.Structure;

    using AnalysisModel;
    using GALVENO.StructModel;
    using CI.Geometry2D;
    using SyneLin.OpenModel.Geometry;
    using SyneLin.OpenModel.Structure;

    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Produces one piece per non-null range. Example: distances 0, 2, 4, 6 and range 1..3 give
        /// a piece at distances 1, 2, 3. The points at 1 and 3 are built between neighbours, and 2
        /// is the original sample.
        /// </summary>
        internal static void ExtractExistingPartsFromRebarSingle(
        List<IRebarPoint3D> rebarShapeGeometryPointsMerged,
        List<IRebarPoint3D> rebarParentElementGeometryPointsMerged,
        List<double> rebarParentElementGeometryPointsMergedDistancesAlongPath,
        IList<IRebarPatternBase> existingPartsPattern,
        double pathLength,
        out List<List<IRebarPoint3D>> rebarShapeGeometryPointsMergedOut,
        out List<List<IRebarPoint3D>> rebarParentElementGeometryPointsMergedOut,
        out List<List<double>> rebarParentElementGeometryPointsMergedDistancesAlongPathOut)
        {
            // The shape output stays null when no shape points are given, so callers must check
            // it. The parent outputs are non-null lists even on the early returns below.
            rebarShapeGeometryPointsMergedOut = null;
            rebarParentElementGeometryPointsMergedOut = new List<List<IRebarPoint3D>>();
            rebarParentElementGeometryPointsMergedDistancesAlongPathOut = new List<List<double>>();

            if (rebarShapeGeometryPointsMerged != null)
            {
                rebarShapeGeometryPointsMergedOut = new List<List<IRebarPoint3D>>();
            }

            // Null or empty parent points or distances end the call with empty outputs. This
            // happens before the count checks, so a mismatch is not reported in that case.
            if (rebarParentElementGeometryPointsMerged == null) return;
            if (rebarParentElementGeometryPointsMerged.Count <= 0) return;

            if (rebarParentElementGeometryPointsMergedDistancesAlongPath == null) return;
            if (rebarParentElementGeometryPointsMergedDistancesAlongPath.Count <= 0) return;
            // Points and distances are read by the same index throughout, so their counts must
            // match.
            if (rebarParentElementGeometryPointsMerged.Count != rebarParentElementGeometryPointsMergedDistancesAlongPath.Count)
            {
                throw new ArgumentException();
            }

            if (rebarShapeGeometryPointsMerged != null)
            {
                if (rebarParentElementGeometryPointsMerged.Count != rebarShapeGeometryPointsMerged.Count)
                {
                    throw new ArgumentException();
                }
            }

            // With no ranges the whole path becomes one piece. The input lists themselves are
            // added, so changes made through the outputs reach the inputs.
            if (existingPartsPattern == null)
            {
                if (rebarShapeGeometryPointsMerged != null)
                {
                    rebarShapeGeometryPointsMergedOut.Add(rebarShapeGeometryPointsMerged);
                }
                rebarParentElementGeometryPointsMergedOut.Add(rebarParentElementGeometryPointsMerged);
                rebarParentElementGeometryPointsMergedDistancesAlongPathOut.Add(rebarParentElementGeometryPointsMergedDistancesAlongPath);
            }
            else
            {
                // Declared outside the range loop, so once any range has been entered it stays
                // true for every later range.
                bool segmentFound = false;

                // convert existingPartsPattern to distances along path
                IList<IRebarPatternBase> existingPartsPatternDistancesAlongPath = null;
                // The converted list keeps nulls at their indices, so indPart addresses the same
                // range as in existingPartsPattern.
                ConvertExistingPartsPatternToDistancesAlongPath(existingPartsPattern, pathLength, out existingPartsPatternDistancesAlongPath);

                for (int indPart = 0; indPart < existingPartsPatternDistancesAlongPath.Count; indPart++)
                {
                    IRebarPatternBase partPattern = existingPartsPatternDistancesAlongPath[indPart];

                    // A null range adds no list, so when nulls are present the output index no
                    // longer matches the pattern index.
                    if (partPattern != null)
                    {
                        List<IRebarPoint3D> rebarShapeGeometryPointsMergedPartOut = null;

                        List<IRebarPoint3D> rebarParentElementGeometryPointsMergedPartOut = new List<IRebarPoint3D>();
                        List<double> rebarParentElementGeometryPointsMergedDistancesAlongPathPartOut = new List<double>();
                        if (rebarShapeGeometryPointsMerged != null)
                        {
                            rebarShapeGeometryPointsMergedPartOut = new List<IRebarPoint3D>();
                        }

                        // These flags hold whether the previous and the current sample are inside
                        // the range. Boundary points are only inserted where the two differ.
                        bool prevStepInsideSegment = false;
                        bool currStepInsideSegment = false;

                        for (int indStep = 0; indStep < rebarParentElementGeometryPointsMergedDistancesAlongPath.Count; indStep++)
                        {
                            prevStepInsideSegment = currStepInsideSegment;
                            currStepInsideSegment = IsInsidePartPattern(partPattern, rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep]);

                            // The first sample has no predecessor, so no boundary point can be
                            // built for it; it is only copied below if it lies inside.
                            if (indStep != 0)
                            {
                                if (!prevStepInsideSegment && currStepInsideSegment)
                                {
                                    // segment started
                                    segmentFound = true;
                                }

                                // The block is skipped only on the last sample when it lies inside
                                // and no entry has been seen. Since an entry would have set
                                // segmentFound just above, the previous sample is then inside too.
                                if (segmentFound || (indStep != rebarParentElementGeometryPointsMergedDistancesAlongPath.Count - 1) || !currStepInsideSegment)
                                {
                                    // Entering uses StartPosition and leaving uses EndPosition.
                                    // The boundary point is added before the current sample is
                                    // copied below, so the piece stays ordered along the path.
                                    if (prevStepInsideSegment != currStepInsideSegment)
                                    {
                                        // group ends or starts

                                        double rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos = partPattern.StartPosition;
                                        if (prevStepInsideSegment)
                                        {
                                            rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos = partPattern.EndPosition;
                                        }

                                        // A sample that sits on the bound already passes the
                                        // tolerant inside test and is copied as is. A boundary
                                        // point at the same distance would duplicate it.
                                        if (!MathOperations.AreEqual((rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos - rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep - 1]), 1.0e-9))
                                        {
                                            if (!MathOperations.AreEqual((rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos - rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep]), 1.0e-9))
                                            {

                                                // Subtract.Between builds the point for the chosen
                                                // distance from the two neighbouring samples and
                                                // their distances.
                                                rebarParentElementGeometryPointsMergedPartOut.Add(
                                                    Subtract.Between<IRebarPoint3D>(
                                                    rebarParentElementGeometryPointsMerged[indStep - 1],
                                                    rebarParentElementGeometryPointsMerged[indStep],
                                                    rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep - 1],
                                                    rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep],
                                                    rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos));

                                                rebarParentElementGeometryPointsMergedDistancesAlongPathPartOut.Add(rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos);

                                                if (rebarShapeGeometryPointsMerged != null)
                                                {
                                                    // Shape points are built with the parent distances,
                                                    // which relies on the two lists being indexed in
                                                    // parallel.
                                                    rebarShapeGeometryPointsMergedPartOut.Add(
                                                        Subtract.Between<IRebarPoint3D>(
                                                        rebarShapeGeometryPointsMerged[indStep - 1],
                                                        rebarShapeGeometryPointsMerged[indStep],
                                                        rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep - 1],
                                                        rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep],
                                                        rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos));
                                                }
                                            }
                                        }
                                    }
                                    else if (!prevStepInsideSegment && !currStepInsideSegment)
                                    {
                                        // the whole part may lie between these two neighbouring points
                                        bool startPositionInsideStep = IsInsidePartPattern(rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep], partPattern.StartPosition);
                                        bool endPositionInsideStep = IsInsidePartPattern(rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep - 1], rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep], partPattern.EndPosition);
                                        // With both samples outside, the range can still lie
                                        // wholly between them. For example, samples at 0 and 10
                                        // with range 3..4 yield a two-point piece. If the range
                                        // reaches past either sample, nothing is added here.
                                        if (startPositionInsideStep && endPositionInsideStep)
                                        {
                                            // The start point is added before the end point so the
                                            // piece runs in path order.
                                            double rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos = partPattern.StartPosition;
                                            rebarParentElementGeometryPointsMergedPartOut.Add(
                                                Subtract.Between<IRebarPoint3D>(
                                                rebarParentElementGeometryPointsMerged[indStep - 1],
                                                rebarParentElementGeometryPointsMerged[indStep],
                                                rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep - 1],
                                                rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep],
                                                rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos));

                                            rebarParentElementGeometryPointsMergedDistancesAlongPathPartOut.Add(rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos);

                                            if (rebarShapeGeometryPointsMerged != null)
                                            {
                                                rebarShapeGeometryPointsMergedPartOut.Add(
                                                    Subtract.Between<IRebarPoint3D>(
                                                    rebarShapeGeometryPointsMerged[indStep - 1],
                                                    rebarShapeGeometryPointsMerged[indStep],
                                                    rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep - 1],
                                                    rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep],
                                                    rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos));
                                            }

                                            // The same step pair is reused with EndPosition to
                                            // close the piece within this single step.
                                            rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos = partPattern.EndPosition;
                                            rebarParentElementGeometryPointsMergedPartOut.Add(
                                                Subtract.Between<IRebarPoint3D>(
                                                rebarParentElementGeometryPointsMerged[indStep - 1],
                                                rebarParentElementGeometryPointsMerged[indStep],
                                                rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep - 1],
                                                rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep],
                                                rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos));

                                            rebarParentElementGeometryPointsMergedDistancesAlongPathPartOut.Add(rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos);

                                            if (rebarShapeGeometryPointsMerged != null)
                                            {
                                                rebarShapeGeometryPointsMergedPartOut.Add(
                                                    Subtract.Between<IRebarPoint3D>(
                                                    rebarShapeGeometryPointsMerged[indStep - 1],
                                                    rebarShapeGeometryPointsMerged[indStep],
                                                    rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep - 1],
                                                    rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep],
                                                    rebarParentElementGeometryPointsMergedDistancesAlongPathOutPos));
                                            }
                                        }
                                    }
                                }
                            }

                            // Inside samples, bounds included within tolerance, are added as the
                            // same objects, not copies.
                            if (currStepInsideSegment)
                            {
                                rebarParentElementGeometryPointsMergedPartOut.Add(rebarParentElementGeometryPointsMerged[indStep]);
                                rebarParentElementGeometryPointsMergedDistancesAlongPathPartOut.Add(rebarParentElementGeometryPointsMergedDistancesAlongPath[indStep]);

                                if (rebarShapeGeometryPointsMerged != null)
                                {
                                    rebarShapeGeometryPointsMergedPartOut.Add(rebarShapeGeometryPointsMerged[indStep]);
                                }
                            }
                        }

                        // Each non-null range adds a list even when it missed the path, so a range
                        // outside the path gives an empty piece.
                        if (rebarShapeGeometryPointsMerged != null)
                        {
                            rebarShapeGeometryPointsMergedOut.Add(rebarShapeGeometryPointsMergedPartOut);
                        }

                        rebarParentElementGeometryPointsMergedOut.Add(rebarParentElementGeometryPointsMergedPartOut);
                        rebarParentElementGeometryPointsMergedDistancesAlongPathOut.Add(rebarParentElementGeometryPointsMergedDistancesAlongPathPartOut);
                    }
                }
            }
        }
        /// <summary>
        /// Turns relative ranges into absolute distances along the path and copies absolute ranges
        /// unchanged. A null input yields a null output.
        /// </summary>
        internal static void ConvertExistingPartsPatternToDistancesAlongPath(
            IList<IRebarPatternBase> existingPartsPattern,
            double pathLength,
            out IList<IRebarPatternBase> existingPartsPatternDistancesAlongPath)
        {
            existingPartsPatternDistancesAlongPath = null;

            if (existingPartsPattern == null) return;

            existingPartsPatternDistancesAlongPath = new List<IRebarPatternBase>(existingPartsPattern.Count);
            for (int index = 0; index < existingPartsPattern.Count; index++)
            {
                IRebarPatternBase rebarPatternRelative = existingPartsPattern[index];
                if (rebarPatternRelative == null)
                {
                    existingPartsPatternDistancesAlongPath.Add(null);
                    continue;
                }
                // Each range becomes a new RebarPatternBase, so the caller's ranges are not
                // modified.
                RebarPatternBase rebarPatternAbsolute = new RebarPatternBase();
                rebarPatternAbsolute.IsRelative = false;
                if (rebarPatternRelative.IsRelative)
                {
                    // A relative range scales by the path length. For example, length 10 and
                    // 0.2..0.5 give 2..5.
                    rebarPatternAbsolute.StartPosition = pathLength * rebarPatternRelative.StartPosition;
                    rebarPatternAbsolute.EndPosition = pathLength * rebarPatternRelative.EndPosition;
                }
                else
                {
                    rebarPatternAbsolute.StartPosition = rebarPatternRelative.StartPosition;
                    rebarPatternAbsolute.EndPosition = rebarPatternRelative.EndPosition;
                }
                existingPartsPatternDistancesAlongPath.Add(rebarPatternAbsolute);
            }
        }

        /// <summary>
        /// Applies the bounds of one range. partPattern must not be null here.
        /// </summary>
        private static bool IsInsidePartPattern(IRebarPatternBase partPattern, double distancesAlongPath)
        {
            return IsInsidePartPattern(partPattern.StartPosition, partPattern.EndPosition, distancesAlongPath);
        }

        /// <summary>
        /// Bounds are inclusive. A difference from either bound that MathOperations.AreEqual
        /// matches with 1.0e-9 counts as inside before the strict comparisons run. If start exceeds
        /// end, only positions near a bound return true.
        /// </summary>
        private static bool IsInsidePartPattern(double startPosition, double endPosition, double positionToCheck)
        {
            if (MathOperations.AreEqual(positionToCheck - startPosition, 1.0e-9))
            {
                return true;
            }
            if (MathOperations.AreEqual(positionToCheck - endPosition, 1.0e-9))
            {
                return true;
            }

            if (positionToCheck < startPosition)
                return false;
            if (positionToCheck > endPosition)
                return false;

            return true;
        }

        /// <summary>
        /// A null list accepts every position. Otherwise the position is inside when any range
        /// contains it.
        /// </summary>
        private static bool IsInsidePartPattern(IList<IRebarPatternBase> existingPartsPattern, double distancesAlongPath)
        {
            if (existingPartsPattern == null) return true;
            for (int i = 0; i < existingPartsPattern.Count; i++)
            {
                if (IsInsidePartPattern(existingPartsPattern[i], distancesAlongPath)) return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the first and last points of the list in place by the shape's start and end
        /// extensions. The distances list is only checked for a matching count and is not updated.
        /// Any failed check returns without changes, and at least two points are needed to form the
        /// end directions.
        /// </summary>
        public static void AddRebarExtensions(
            IRebarSingle rebarSingle,
            List<IRebarPoint3D> rebarShapeGeometryPoints,
            List<double> rebarShapeGeometryDistancesAlongPath)
        {
            if (rebarSingle == null) return;
            if (rebarShapeGeometryPoints == null) return;
            int numPoints = rebarShapeGeometryPoints.Count;
            if (numPoints <= 1) return;
            if (rebarShapeGeometryDistancesAlongPath == null) return;
            if (numPoints != rebarShapeGeometryDistancesAlongPath.Count) return;

            IRebarShape rebarShape = rebarSingle.RebarShape;
            if (rebarShape == null) return;

            IRebarParentElementBase rebarParent = rebarSingle.RebarParent;
            if (rebarParent == null) return;

            // At least one part position is needed. The first entry scales a relative start
            // extension and the last entry scales a relative end extension.
            int numPartsParent = rebarParent.PartPositions.Count;
            if (numPartsParent <= 0) return;

            double totalLength = rebarParent.PartPositions[0];

            double totalLengthSpecified = rebarParent.PartPositions[numPartsParent - 1];

            // start curve

            double valueFirst = 0.0;
            Point3D newPointFirst = null;
            Point3D newPointLast = null;

            // A missing extension leaves that end's point unchanged.
            IRebarExtension extensionFirst = rebarShape.ExtensionFirst;
            if (extensionFirst != null)
            {
                if (extensionFirst.IsRelative)
                {
                    // For example, ExtensionValue 0.1 with PartPositions[0] of 5 gives 0.5.
                    valueFirst = extensionFirst.ExtensionValue * totalLength;
                }
                else
                {
                    // use value given directly
                    valueFirst = extensionFirst.ExtensionValue;
                }

                // local coordinate system at beginning
                Vector3D vectorFirst = new Vector3D(rebarShapeGeometryPoints[0], rebarShapeGeometryPoints[1]);
                // The start direction runs from the second point toward the first, outward, as a
                // vector of two points runs to its first point (see ConvertArcSegment3DToPointList).
                vectorFirst = vectorFirst.GetOrtonormalVectorZ();

                // calculate new point
                newPointFirst = new Point3D(rebarShapeGeometryPoints[0]);
                // Only the copy is moved here. The list's own first point changes further down,
                // after both ends are computed.
                newPointFirst.Translate(vectorFirst, valueFirst);
            }

            // end curve

            double valueLast = 0.0;

            // The end is handled like the start, but its relative value scales by the last part
            // position.
            IRebarExtension extensionLast = rebarShape.ExtensionLast;
            if (extensionLast != null)
            {
                if (extensionLast.IsRelative)
                {
                    // For example, ExtensionValue 0.1 with a last part position of 8 gives 0.8.
                    valueLast = extensionLast.ExtensionValue * totalLengthSpecified;
                }
                else
                {
                    // use value given directly
                    valueLast = extensionLast.ExtensionValue;
                }

                // local coordinate system at end
                Vector3D vectorLast = new Vector3D(rebarShapeGeometryPoints[numPoints - 1], rebarShapeGeometryPoints[numPoints - 2]);
                // The end direction runs from the point before the last toward the last, outward,
                // mirroring the start, so both ends use the same convention.
                vectorLast = vectorLast.GetOrtonormalVectorZ();

                // calculate new point
                newPointLast = new Point3D(rebarShapeGeometryPoints[numPoints - 1]);
                // The copy of the last point is moved along vectorLast by valueLast.
                newPointLast.Translate(vectorLast, valueLast);
            }

            // move first point to newPointFirst
            if (newPointFirst != null)
            {
                // Both new points are computed from the original coordinates before either end is
                // written. So with only two points, the end direction still uses the unmoved first
                // point. Coordinates are written into the existing point object, so every holder
                // of that point sees the change.
                rebarShapeGeometryPoints[0].X = newPointFirst.X;
                rebarShapeGeometryPoints[0].Y = newPointFirst.Y;
                rebarShapeGeometryPoints[0].Z = newPointFirst.Z;
            }

            // move last point to newPointLast
            if (newPointLast != null)
            {
                // The last point is updated the same way, and it is the only other point this
                // method touches.
                rebarShapeGeometryPoints[numPoints - 1].X = newPointLast.X;
                rebarShapeGeometryPoints[numPoints - 1].Y = newPointLast.Y;
                rebarShapeGeometryPoints[numPoints - 1].Z = newPointLast.Z;
            }
        }
    }
}
