/*
 * Merges a rebar shape with its parent element's polyline so that both share stations along one
 * path. A shape point's X is read as its distance along the path, and the parent points carry
 * their distances in a parallel list. The first pass copies the shape and adds interpolated shape
 * points at parent distances. The later passes rebuild the parent polyline with extra points at
 * shape distances, extrapolating before the first and past the last parent distance, and give
 * those points the shape point's PointType.
 */
using System;
using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// The parent point and distance lists must pair up by index. The X values of the shape
        /// points are compared directly with those parent distances.
        /// </summary>
        public static void MergeRebarShapeAndRebarParentElement(List<IRebarPoint3D> rebarShapePoints,
            List<IRebarPoint3D> rebarParentElementPoints, List<double> rebarParentElementPointsDistancesAlongPath,
            out List<IRebarPoint3D> rebarShapePointMerged, out List<IRebarPoint3D> rebarParentElementPointsMerged,
            out List<double> rebarParentElementGeometryPointsMergedDistancesAlongPath)
        {
            // The merged shape stays null only when no shape list is passed. The parent outputs
            // always come back as lists, empty on the early returns below.
            rebarShapePointMerged = null;
            rebarParentElementPointsMerged = new List<IRebarPoint3D>();
            rebarParentElementGeometryPointsMergedDistancesAlongPath = new List<double>();
            if (rebarShapePoints != null)
                rebarShapePointMerged = new List<IRebarPoint3D>();
            if ((rebarParentElementPoints == null) || (rebarParentElementPoints.Count <= 0))
                return;

            if ((rebarParentElementPointsDistancesAlongPath == null) ||
                (rebarParentElementPointsDistancesAlongPath.Count <= 0))
                return;

            // Parent points and distances pair by index, so a length mismatch cannot be merged and
            // is rejected rather than returning partial output.
            if (rebarParentElementPoints.Count != rebarParentElementPointsDistancesAlongPath.Count)
                throw new ArgumentException();

            int i, j, n;
            double currentDistance, previousDistance, nextDistance, ratio;
            // With no shape points there is nothing to interpolate, so the parent points and
            // distances are copied one to one as the result.
            if ((rebarShapePoints == null) || (rebarShapePoints.Count <= 0))
            {
                for (i = 0; i < rebarParentElementPoints.Count; i++)
                {
                    rebarParentElementPointsMerged.Add(new RebarPoint3D(rebarParentElementPoints[i]));
                    rebarParentElementGeometryPointsMergedDistancesAlongPath.Add(rebarParentElementPointsDistancesAlongPath[i]);
                }

                return;
            }

            rebarShapePointMerged = new List<IRebarPoint3D>();

            // The shape is known to be non-empty here, so its first point is always copied as the
            // start of the merged shape, and i then indexes the next shape point to place.
            i = 0;
            if (i < rebarShapePoints.Count)
            {
                rebarShapePointMerged.Add(new RebarPoint3D(rebarShapePoints[i]));
                i++;
            }
            else
            {
                rebarShapePointMerged.Add(new RebarPoint3D(rebarParentElementPoints[i]));
                i++;
            }

            // For each parent distance, this walks shape segments from i onward, copying shape
            // points that lie before that distance. It adds at most one interpolated point per
            // parent distance, because of the break.
            for (j = 0; j < rebarParentElementPoints.Count; j++)
            {
                if (i >= rebarShapePoints.Count)
                    break;
                previousDistance = rebarParentElementPointsDistancesAlongPath[j];
                for (n = i; n < rebarShapePoints.Count; n++)
                {
                    // The segment runs from shape point n-1 to n. Its two X values bound the span
                    // in which the parent distance is looked for.
                    currentDistance = rebarShapePoints[n - 1].X;
                    nextDistance = rebarShapePoints[n].X;
                    // A parent distance matching a shape point's X, as tested by CiMath.EqC with a
                    // 1e-09 tolerance, copies that shape point instead of interpolating.
                    if (CiMath.EqC(previousDistance - nextDistance, 1e-09))
                    {
                        rebarShapePointMerged.Add(new RebarPoint3D(rebarShapePoints[i]));
                        i++;
                    }
                    else if (previousDistance > currentDistance)
                    {
                        if (previousDistance > nextDistance)
                        {
                            rebarShapePointMerged.Add(new RebarPoint3D(rebarShapePoints[i]));
                            i++;
                        }
                        else
                        {
                            IRebarPoint3D newRebarPoint = new RebarPoint3D();
                            // The interpolated point's X lands on the parent distance itself. For
                            // shape X values 0 and 10 and parent distance 4, ratio = 0.4 and X =
                            // 4, with Y and Z taken 40% along the segment. PointType is not set
                            // here.
                            ratio = (previousDistance - currentDistance) / (nextDistance - currentDistance);
                            newRebarPoint.X = rebarShapePoints[n - 1].X +
                                              ratio * (rebarShapePoints[n].X - rebarShapePoints[n - 1].X);
                            newRebarPoint.Y = rebarShapePoints[n - 1].Y +
                                              ratio * (rebarShapePoints[n].Y - rebarShapePoints[n - 1].Y);
                            newRebarPoint.Z = rebarShapePoints[n - 1].Z +
                                              ratio * (rebarShapePoints[n].Z - rebarShapePoints[n - 1].Z);
                            rebarShapePointMerged.Add(newRebarPoint);
                            break;
                        }
                    }
                }
            }

            // Shape points past the last handled parent distance are appended unchanged.
            for (i = i; i < rebarShapePoints.Count; i++)
            {
                rebarShapePointMerged.Add(new RebarPoint3D(rebarShapePoints[i]));
            }

            // Each shape point lying before the first parent distance gets a parent point
            // extrapolated before the start. These are added ahead of the copy of parent point 0
            // below.
            for (i = 0; i < rebarShapePoints.Count; i++)
            {
                currentDistance = rebarShapePoints[i].X;
                previousDistance = rebarParentElementPointsDistancesAlongPath[0];
                if (currentDistance < previousDistance)
                {
                    IRebarPoint3D newRebarParentElementPoint = new RebarPoint3D();
                    if (rebarParentElementPointsDistancesAlongPath.Count > 1)
                    {
                        nextDistance = rebarParentElementPointsDistancesAlongPath[1];
                        // The ratio is negative here. For parent distances 0 and 10, parent X
                        // values 0 and 5, and shape X = -2, ratio = -0.2 and X = -1.
                        ratio = (currentDistance - previousDistance) / (nextDistance - previousDistance);
                        newRebarParentElementPoint.X = rebarParentElementPoints[0].X +
                                                       ratio * (rebarParentElementPoints[1].X -
                                                                rebarParentElementPoints[0].X);
                        newRebarParentElementPoint.Y = rebarParentElementPoints[0].Y +
                                                       ratio * (rebarParentElementPoints[1].Y -
                                                                rebarParentElementPoints[0].Y);
                        newRebarParentElementPoint.Z = rebarParentElementPoints[0].Z +
                                                       ratio * (rebarParentElementPoints[1].Z -
                                                                rebarParentElementPoints[0].Z);
                    }
                    else
                    {
                        // With a single parent point there is no segment to extrapolate along.
                        // Only X is offset by the shape point's distance, and Y and Z stay at
                        // their defaults.
                        newRebarParentElementPoint.X = rebarParentElementPoints[0].X +
                                                       rebarShapePoints[i].X;
                    }


                    newRebarParentElementPoint.PointType = rebarShapePoints[i].PointType;
                    rebarParentElementPointsMerged.Add(newRebarParentElementPoint);
                    rebarParentElementGeometryPointsMergedDistancesAlongPath.Add(currentDistance);
                }
            }

            // Parent point 0 always heads this part of the rebuilt parent list. From here on, i
            // marks the next original parent point still to copy.
            i = 0;
            rebarParentElementPointsMerged.Add(new RebarPoint3D(rebarParentElementPoints[i]));
            rebarParentElementGeometryPointsMergedDistancesAlongPath.Add(rebarParentElementPointsDistancesAlongPath[i]);
            i++;
            // Shape point 0 is skipped. Points at or before the first parent distance were handled
            // by the pass above.
            for (int k = 1; k < rebarShapePoints.Count; k++)
            {
                currentDistance = rebarShapePoints[k].X;
                for (j = i; j < rebarParentElementPoints.Count; j++)
                {
                    previousDistance = rebarParentElementPointsDistancesAlongPath[j - 1];
                    nextDistance = rebarParentElementPointsDistancesAlongPath[j];
                    if (currentDistance > previousDistance)
                    {
                        // A shape distance beyond this parent segment's end means the parent point
                        // is passed, so it is copied with its own distance and i advances.
                        if (currentDistance > nextDistance)
                        {
                            rebarParentElementPointsMerged.Add(new RebarPoint3D(rebarParentElementPoints[i]));
                            rebarParentElementGeometryPointsMergedDistancesAlongPath.Add(
                                rebarParentElementPointsDistancesAlongPath[i]);
                            i++;
                        }
                        else
                        {
                            IRebarPoint3D newRebarParentElementPoint = new RebarPoint3D();
                            // This interpolates along the parent segment j-1..j at the shape
                            // distance. For distances 10 and 20 and shape X = 15, ratio = 0.5,
                            // giving the segment's midpoint recorded at distance 15.
                            ratio = (currentDistance - previousDistance) / (nextDistance - previousDistance);
                            newRebarParentElementPoint.X = rebarParentElementPoints[j - 1].X +
                                                           ratio * (rebarParentElementPoints[j].X -
                                                                    rebarParentElementPoints[j - 1].X);
                            newRebarParentElementPoint.Y = rebarParentElementPoints[j - 1].Y +
                                                           ratio * (rebarParentElementPoints[j].Y -
                                                                    rebarParentElementPoints[j - 1].Y);
                            newRebarParentElementPoint.Z = rebarParentElementPoints[j - 1].Z +
                                                           ratio * (rebarParentElementPoints[j].Z -
                                                                    rebarParentElementPoints[j - 1].Z);
                            newRebarParentElementPoint.PointType = rebarShapePoints[k].PointType;

                            rebarParentElementPointsMerged.Add(newRebarParentElementPoint);
                            rebarParentElementGeometryPointsMergedDistancesAlongPath.Add(currentDistance);

                            break;
                        }
                    }
                }

                // Once every parent point has been copied, shape distances at or beyond the last
                // parent distance are extrapolated along the final segment. This needs at least
                // two parent points to form that segment.
                if ((i >= rebarParentElementPoints.Count) && (rebarParentElementPoints.Count > 1))
                {
                    currentDistance = rebarShapePoints[k].X;
                    j = rebarParentElementPoints.Count - 1;
                    previousDistance = rebarParentElementPointsDistancesAlongPath[j - 1];
                    nextDistance = rebarParentElementPointsDistancesAlongPath[j];
                    if (currentDistance < nextDistance)
                        continue;
                    IRebarPoint3D newRebarParentElementPoint = new RebarPoint3D();
                    // The ratio is above 1 past the end. For distances 0 and 10, parent X values 0
                    // and 5, and shape X = 12, ratio = 1.2 and X = 6.
                    ratio = (currentDistance - previousDistance) / (nextDistance - previousDistance);
                    newRebarParentElementPoint.X = rebarParentElementPoints[j - 1].X +
                                                   ratio * (rebarParentElementPoints[j].X -
                                                            rebarParentElementPoints[j - 1].X);
                    newRebarParentElementPoint.Y = rebarParentElementPoints[j - 1].Y +
                                                   ratio * (rebarParentElementPoints[j].Y -
                                                            rebarParentElementPoints[j - 1].Y);
                    newRebarParentElementPoint.Z = rebarParentElementPoints[j - 1].Z +
                                                   ratio * (rebarParentElementPoints[j].Z -
                                                            rebarParentElementPoints[j - 1].Z);
                    newRebarParentElementPoint.PointType = rebarShapePoints[k].PointType;
                    rebarParentElementPointsMerged.Add(newRebarParentElementPoint);
                    rebarParentElementGeometryPointsMergedDistancesAlongPath.Add(currentDistance);
                }
            }
        }
    }
}
