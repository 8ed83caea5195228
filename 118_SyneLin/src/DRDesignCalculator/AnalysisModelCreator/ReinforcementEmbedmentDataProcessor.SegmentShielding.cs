/*
 * Decides whether one reinforcement bar segment lies in the shielding zone of another, builds
 * grids of integration points along a segment, and runs embedment accumulation for every element
 * through Parallel.ForEach. IsSegmentShielded first rejects pairs whose endpoints all coincide,
 * perpendicular pairs, and parallel pairs whose endpoint distances all reach bar1's length. It
 * then derives angle-dependent effective diameters and extension factors, and tests sample points
 * of each bar against the other bar's extended axis through BarcircleRectangleIntersect.
 * BuildIntegrationPointGrid generates one cross-section of points at the first station and copies
 * it along the segment with TranslateIntegrationPoints, which recalculates each copied point
 * through barcircleService.
 */
using CI.Geometry3D;
using CI.Math;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WpfPoint3D = System.Windows.Media.Media3D.Point3D;
using WpfVector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class ReinforcementEmbedmentDataProcessor
    {
        /// <summary>
        /// Returns true as soon as any tested point of one bar falls in the region around the other
        /// bar's extended axis. areParallel reports the parallelism found on the way. With
        /// checkTransversal only the midpoints are tested, and bars within 5 degrees of parallel
        /// are rejected first.
        /// </summary>
        private bool IsSegmentShielded(ILineSegment3D bar1, ILineSegment3D bar2, double diameter1, double diameter2, out bool areParallel, bool checkTransversal = false)
        {
            // The out parameter has to be assigned before the first return.
            areParallel = false;

            // Each nested branch is entered only when the previous endpoint pair coincides. The
            // early exit therefore needs all four endpoint pairs to coincide. The distances of
            // pairs are all measured up front for the length test at 127.
            var dirVector = (Point3D)bar2.StartPoint - (Point3D)bar1.StartPoint;
            // barLength2 holds the start-to-start distance returned by Normalize, not a bar
            // length; the length test for parallel bars still uses it under this name.
            double barLength2 = dirVector.Normalize();
            double distFromStart = ((Point3D)bar2.EndPoint - (Point3D)bar1.StartPoint).Normalize();
            double distFromEnd = ((Point3D)bar2.StartPoint - (Point3D)bar1.EndPoint).Normalize();
            double distFromEndOnBar1 = ((Point3D)bar2.EndPoint - (Point3D)bar1.EndPoint).Normalize();

            //start-start
            if (barLength2.IsEqualTo(Epsilon, 1e-10))
            {
                // end-start
                dirVector = (Point3D)bar2.EndPoint - (Point3D)bar1.StartPoint;
                distFromStart = dirVector.Normalize();
                if (distFromStart.IsEqualTo(Epsilon, 1e-10))
                {
                    //start end
                    dirVector = (Point3D)bar2.StartPoint - (Point3D)bar1.EndPoint;
                    distFromEnd = dirVector.Normalize();
                    if (distFromEnd.IsEqualTo(Epsilon, 1e-10))
                    {
                        // end-end
                        dirVector = (Point3D)bar2.EndPoint - (Point3D)bar1.EndPoint;
                        distFromEndOnBar1 = dirVector.Normalize();
                        if (distFromEndOnBar1.IsEqualTo(Epsilon, 1e-10))
                        {
                            return false;
                        }
                    }
                }
            }
            // These unnormalized vectors run from start to end, so their lengths are the bar
            // lengths.
            var dirVector2 = (Point3D)bar2.EndPoint - (Point3D)bar2.StartPoint;
            var dirVector1 = (Point3D)bar1.EndPoint - (Point3D)bar1.StartPoint;
            var dotProduct = dirVector1.DotProduct(dirVector2);

            // Perpendicular bars are never shielded; bars along X and Y give a dot product of 0
            // and return false. The tolerance applies to the raw dot product, so it scales with
            // the bar lengths.
            if (dotProduct.IsEqualTo(0, 1e-05))
            {
                return false;
            }

            // Equal component ratios on all three axes mean parallel or antiparallel bars; (2,4,6)
            // against (1,2,3) gives 2, 2, 2.
            double tanX = dirVector1.X / dirVector2.X;
            double tanY = dirVector1.Y / dirVector2.Y;
            double tanZ = dirVector1.Z / dirVector2.Z;

            if (tanX.IsEqualTo(tanY, 1e-05))
            {
                if (tanX.IsEqualTo(tanZ, 1e-05))
                {
                    areParallel = true;
                }
            }

            // When a component is zero in both vectors its ratio carries no information, so the
            // remaining two ratios decide; (0,2,4) against (0,1,2) gives tanY = tanZ = 2.
            if (dirVector1.X.IsEqualTo(0, 1e-06))
            {
                if (dirVector2.X.IsEqualTo(0, 1e-06) && tanY.IsEqualTo(tanZ, 1e-05))
                {
                    areParallel = true;
                }
            }

            if (dirVector1.Y.IsEqualTo(0, 1e-06))
            {
                if (dirVector2.Y.IsEqualTo(0, 1e-06))
                {
                    if (tanX.IsEqualTo(tanZ, 1e-05))
                    {
                        areParallel = true;
                    }
                }
            }

            if (dirVector1.Z.IsEqualTo(0, 1e-06))
            {
                if (dirVector2.Z.IsEqualTo(0, 1e-06) && tanX.IsEqualTo(tanY, 1e-05))
                {
                    areParallel = true;
                }
            }

            // Two components zero in both vectors put both bars on the same coordinate axis, which
            // counts as parallel whatever the ratios.
            if (dirVector1.X.IsEqualTo(0, 1e-06) && dirVector2.X.IsEqualTo(0, 1e-06))
            {
                if (dirVector1.Y.IsEqualTo(0, 1e-06) && dirVector2.Y.IsEqualTo(0, 1e-06))
                {
                    areParallel = true;
                }
            }

            if (dirVector1.X.IsEqualTo(0, 1e-06) && dirVector2.X.IsEqualTo(0, 1e-06))
            {
                if (dirVector1.Z.IsEqualTo(0, 1e-06) && dirVector2.Z.IsEqualTo(0, 1e-06))
                {
                    areParallel = true;
                }
            }

            if (dirVector1.Y.IsEqualTo(0, 1e-06) && dirVector2.Y.IsEqualTo(0, 1e-06))
            {
                if (dirVector1.Z.IsEqualTo(0, 1e-06) && dirVector2.Z.IsEqualTo(0, 1e-06))
                {
                    areParallel = true;
                }
            }

            double barsAngle = 0;

            if (areParallel)
            {
                double barLength1 = dirVector1.Normalize();
                // Parallel bars whose four endpoint distances all reach bar1's length are
                // rejected. For bar1 from x=0 to 1 and bar2 from 3 to 4, the distances are 3, 4, 2
                // and 3, all at least 1, so the method returns false.
                if (barLength2 - barLength1 >= 0 && distFromStart - barLength1 >= 0 && distFromEnd - barLength1 >= 0 && distFromEndOnBar1 - barLength1 >= 0)
                {
                    return false;
                }
            }

            if (!areParallel)
            {
                var input = dirVector1.CrossProduct(dirVector2);
                // Atan2 of the cross-product length and the dot product yields the angle in 0 to
                // pi. It stays accurate near 0 and pi, where an arccosine would not. Parallel bars
                // keep barsAngle at 0.
                barsAngle = Math.Atan2(input.Length, dotProduct);
            }

            if (checkTransversal)
            {
                // Converts the angle to degrees and folds it into 0 to 90.
                var angle = (barsAngle * 180 / Math.PI) % 180;
                // For example, 170 degrees folds to 10 degrees.
                if (angle > 90)
                {
                    angle = 180 - angle;
                }

                // pokud je rovnobezny => nebudu ho vypocitavat
                if (angle < 5)
                {
                    return false;
                }
            }

            double penetrationDist1 = dirVector1.Length;
            double penetrationDist2 = dirVector2.Length;

            // Defaults for parallel bars: cosine 1 and sine 0, so the other bar's diameter counts
            // in full and adds no extension.
            double barCombinedXY = 1;
            double vectTanXY = 0;
            if (!areParallel)
            {
                barCombinedXY = Math.Cos(barsAngle);
                // This equals the absolute sine of barsAngle.
                vectTanXY = Math.Sqrt(1 - barCombinedXY * barCombinedXY);
            }

            // Averages bar1's diameter with bar2's diameter projected by the cosine; diameters 10
            // and 20 at 60 degrees give (10 + 0.5 * 20) / 2 = 10.
            double avgDiameterZ = (diameter1 + Math.Abs(barCombinedXY) * diameter2) / 2;

            // Ratio of bar1's length plus bar2's diameter scaled by the sine to bar1's length;
            // length 1000, diameter 20 at 90 degrees gives 1.02, and parallel bars give 1.
            double percentDif = (penetrationDist1 + Math.Abs(vectTanXY) * diameter2) / penetrationDist1;

            double avgDiameterXY = (diameter2 + Math.Abs(barCombinedXY) * diameter1) / 2;

            double percentDif2 = (penetrationDist2 + Math.Abs(vectTanXY) * diameter1) / penetrationDist2;


            bool denormalize = false;

            WpfPoint3D intersection1 = new WpfPoint3D();
            // bar1's origin and axis come from GetExtendedAxis with percentDif. The three point
            // tests that follow use them.
            GetExtendedAxis(bar1, dirVector1, percentDif, out WpfPoint3D origin1, out WpfVector3D axis1);
            bool completeInside = false;

            if (!checkTransversal)
            {
                // The same completeInside and intersection1 variables are passed by ref to every
                // intersection call in this method.
                if (BarcircleRectangleIntersect(bar2.StartPoint.ToWindowsPoint3D(), origin1, axis1, avgDiameterZ, 0, denormalize, ref completeInside, ref intersection1, 1e-06))
                {
                    return true;
                }
            }

            // The midpoint is tested in both modes, so in transversal mode it is the only point of
            // bar2 checked.
            WpfPoint3D middleBar2 = GetMiddlePoint(bar2.StartPoint, bar2.EndPoint);

            if (BarcircleRectangleIntersect(middleBar2, origin1, axis1, avgDiameterZ, 0, denormalize, ref completeInside, ref intersection1, 1e-06))
            {
                return true;
            }

            if (!checkTransversal)
            {
                if (BarcircleRectangleIntersect(bar2.EndPoint.ToWindowsPoint3D(), origin1, axis1, avgDiameterZ, 0, denormalize, ref completeInside, ref intersection1, 1e-06))
                {
                    return true;
                }
            }

            ///podobne opakuji i pro bar1
            GetExtendedAxis(bar2, dirVector2, percentDif2, out WpfPoint3D origin2, out WpfVector3D axis2);
            // The same checks with the roles swapped: bar1's points are tested against bar2's
            // extended axis with avgDiameterXY.
            if (!checkTransversal)
            {
                if (BarcircleRectangleIntersect(bar1.StartPoint.ToWindowsPoint3D(), origin2, axis2, avgDiameterXY, 0, denormalize, ref completeInside, ref intersection1, 1e-06))
                {
                    return true;
                }
            }

            WpfPoint3D middleBar1 = GetMiddlePoint(bar1.StartPoint, bar1.EndPoint);
            if (BarcircleRectangleIntersect(middleBar1, origin2, axis2, avgDiameterXY, 0, denormalize, ref completeInside, ref intersection1, 1e-06))
            {
                return true;
            }

            if (!checkTransversal)
            {
                if (BarcircleRectangleIntersect(bar1.EndPoint.ToWindowsPoint3D(), origin2, axis2, avgDiameterXY, 0, denormalize, ref completeInside, ref intersection1, 1e-06))
                {
                    return true;
                }
            }

            // No tested point hit either region.
            return false;
        }


        private void IntegrateElementsInParallel()
        {
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);

            // Each entry of rebarsConcrete goes to AccumulateElementEmbedment on thread-pool
            // threads, in no fixed order.
            Parallel.ForEach<KeyValuePair<int, RealReinforcementElement>>(rebarsConcrete, AccumulateElementEmbedment);
        }

        /// <summary>
        /// Returns null when zero points are requested, and an empty dictionary when the first
        /// station cannot be located. Outer keys are station indices from 0 to n-1, and each value
        /// is that station's cross-section of points.
        /// </summary>
        private IDictionary<int, IDictionary<int, IntegrationPoint>> BuildIntegrationPointGrid(ReinfSegment segment, int numberOfIntegrationPoints)
        {
            if (numberOfIntegrationPoints == 0)
                return null;

            var segmentIntegrationPoints = new Dictionary<int, IDictionary<int, IntegrationPoint>>();
            // With length 100 and 4 points: pointStep is 25, relativeStep is 0.25 and the first
            // station sits at 0.125. The later stations are shifted 25, 50 and 75 from it.
            double pointStep = segment.Length / numberOfIntegrationPoints;
            var segmentVector = segment.Direction;
            double radiusY = segment.DiameterY / 2;
            double radiusZ = segment.DiameterZ / 2;
            double relativeStep = 1.0 / numberOfIntegrationPoints;

            int i = 0;
            // The first station lies at the middle of the first interval, half a relative step in.
            double pointPos = relativeStep * 0 + relativeStep * 0.5;
            IPoint3D startPoint = null;
            if( segment.TryGetPointOnSegment(pointPos, out startPoint))
            {
                var startPoints = GenerateIntegrationPoints(startPoint, segment.ReferencePoint, radiusY, radiusZ, pointStep, i);
                segmentIntegrationPoints.Add(i, startPoints);

                for (int pointNr = 1; pointNr < numberOfIntegrationPoints; pointNr++)
                {
                    i++;
                    // The spacing equals pointStep only when Direction has unit length.
                    var step = new Vector3D(segmentVector.X * pointStep * pointNr, segmentVector.Y * pointStep * pointNr, segmentVector.Z * pointStep * pointNr);
                    // Every station is translated from the first station's points, not from the
                    // previous station's, so the offsets never accumulate.
                    var points = TranslateIntegrationPoints(startPoints, step);
                    segmentIntegrationPoints.Add(i, points);
                }
            }

            return segmentIntegrationPoints;
        }


        /// <summary>
        /// Moves each point by step and recalculates it through barcircleService. The axis point,
        /// areas, radii, length, weight and index are taken from the source point, and the keys
        /// stay the same.
        /// </summary>
        private Dictionary<int, IntegrationPoint> TranslateIntegrationPoints(IDictionary<int, IntegrationPoint> startPoints, Vector3D step)
        {
            var points = new Dictionary<int, IntegrationPoint>();
            foreach (var startPoint in startPoints)
            {
                var newPoint = new Point3D(startPoint.Value.Point3D.X + step.X, startPoint.Value.Point3D.Y + step.Y, startPoint.Value.Point3D.Z + step.Z);
                var point = barcircleService.CalculateIntegrationPointVariables(startPoint.Value.AxisPoint, (IPoint3D)newPoint, startPoint.Value.CrossectionArea,
                    startPoint.Value.RadiusY, startPoint.Value.RadiusZ, startPoint.Value.RebarArea, startPoint.Value.Length, startPoint.Value.Weight, startPoint.Value.Index);
                points.Add(startPoint.Key, point);
            }
            // In every translated station the point keyed 1 gets zero weight; the first station is
            // not passed through this method.
            points[1].Weight = 0;
            return points;
        }
    }
}
