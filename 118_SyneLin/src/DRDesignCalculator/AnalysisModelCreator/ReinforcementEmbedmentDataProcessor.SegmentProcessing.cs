/*
 * Adjusts the reinforcement segments held in the shared Elements map and drives per-segment work
 * over them. ProcessSegments walks the segments that have embedments and picks the positive or
 * negative surface outlines. ApplyEmbedmentOutlines shifts their non-zero strap values by the
 * whole half-turns between the first and last embedment angles, and the last embedment angle is
 * then stored as that surface's angle. The remaining members compute midpoints and an offset
 * outline center, set segment offsets, and supply callbacks shaped for Parallel.ForEach that check
 * the model's cancellation token before assigning embedments segment by segment.
 */
using GALVENO;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Media3D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class ReinforcementEmbedmentDataProcessor
    {
        /// <summary>
        /// Turns the ratio of positive to negative strap angle into a weight on a quarter cosine
        /// wave, equal to 1 at ratio 0. Negative ratios pass the cutoff, so from 0 to -1 they
        /// mirror the positive side.
        /// </summary>
        private double ComputeAngleTerm(double positiveSurfaceStrapsAngle, double negativeSurfaceStrapsAngle)
        {
            // Ratio 0.5 gives cos(π/4) ≈ 0.707, and ratio 1 gives about 0. Ratios above 1 give 0.
            // A zero negative angle makes the ratio infinite, which gives 0, or NaN, and Math.Max
            // then returns NaN.
            double ratio = positiveSurfaceStrapsAngle / negativeSurfaceStrapsAngle;
            return ratio > 1d ? 0d : Math.Max(0d, Math.Cos(Math.PI / 2 * ratio));
        }

        /// <summary>
        /// The flag picks both which outline dictionary is adjusted and which surface angle is
        /// written afterwards.
        /// </summary>
        private void ProcessSegments(bool isPositive)
        {
            foreach (RealReinforcementElement element in Elements.Values)
            {
                // Segments whose Embedments is null are skipped, so their outlines and surface
                // angles stay unchanged.
                foreach (var segment in element.Segments.Where(s => s.Embedments != null))
                {
                    IDictionary<double, EmbedmentOutline> segmentEmbedments;
                    if (!isPositive)
                    {
                        segmentEmbedments = segment.NegativeSurfaceEmbedments;
                    }
                    else
                    {
                        segmentEmbedments = segment.PositiveSurfaceEmbedments;
                    }

                    ApplyEmbedmentOutlines(segment, segmentEmbedments);
                    if (isPositive)
                    {
                        segment.PositiveSurfaceAngle = segment.LastEmbedmentAngle;
                    }
                    else
                    {
                        segment.NegativeSurfaceAngle = segment.LastEmbedmentAngle;
                    }
                }
            }
        }

        /// <summary>
        /// Segments with a length within 1e-9 of zero are left untouched, which avoids dividing by
        /// zero when the angles are scaled by length.
        /// </summary>
        private static void ApplyEmbedmentOutlines(ReinfSegment segment, IDictionary<double, EmbedmentOutline> embedments)
        {
            var segmentLength = segment.Length;
            if (!(Math.Abs(segmentLength) < 1e-9))
            {
                var periodsFirstEmbedment = segment.FirstEmbedmentAngle / segmentLength;
                var periodsLastEmbedment = segment.LastEmbedmentAngle / segmentLength;
                // Example: length 2, first angle 2π and last angle 7π give π/π = 1 and 3.5π/π =
                // 3.5. These truncate to 1 and 3, so the difference is 2. Truncation goes toward
                // zero, so negative angles round up.
                var integralPartFirstEmbedment = Math.Truncate(periodsFirstEmbedment / Math.PI);
                var integralPartAnglesDifference = Math.Truncate(periodsLastEmbedment / Math.PI) - integralPartFirstEmbedment;

                foreach (KeyValuePair<double, EmbedmentOutline> embedmentOutline in embedments)
                {
                    // When "4" => there is no embedment for that side of a cylinder.
                    var outlineNullStrapsCount = embedmentOutline.Value.Directions.Count(e => Math.Abs(e.Value) < Double.Epsilon);
                    // Example: a difference of 2 with one zero direction gives 2 * 4 / 3 ≈ 2.667
                    // per remaining direction. Fewer zeros spread the same total more thinly.
                    if (outlineNullStrapsCount < 4)
                    {
                        var newStrapDensity = integralPartAnglesDifference * 4 / (4 - outlineNullStrapsCount);
                        var validDirections = embedmentOutline.Value.Directions.Where(e => !(Math.Abs(e.Value) < Double.Epsilon));
                        foreach (var direction in validDirections)
                        {
                            // Math.Sign makes a positive difference push each value away from zero
                            // on its own side, for example 1.5 to 4.167 and -1.0 to -3.667. A
                            // negative difference pulls values toward zero instead.
                            direction.Value = direction.Value + Math.Sign(direction.Value) * newStrapDensity;
                        }
                    }
                }
            }
        }

        private void ComputeMidpointFrame(CI.Geometry3D.ILineSegment3D embedmentPosition, CI.Geometry3D.Vector3D embedmentDirection,
            double embedmentStrapsOutlineDistance, out Point3D embedmentStrapsOutlineCenter, out Vector3D embedmentNormal)
        {
            // The frame is anchored halfway between the segment's end point and its centroid.
            Point3D segmentMiddlePoint = new Point3D(
                (embedmentPosition.EndPoint.X + embedmentPosition.Centroid.X) / 2,
                (embedmentPosition.EndPoint.Y + embedmentPosition.Centroid.Y) / 2,
                (embedmentPosition.EndPoint.Z + embedmentPosition.Centroid.Z) / 2);
            embedmentNormal = embedmentDirection.ToMediaVector3D().Normalize(embedmentStrapsOutlineDistance);
            // The outline center is moved from that anchor by twice the returned normal vector.
            embedmentStrapsOutlineCenter = segmentMiddlePoint.Translate(embedmentNormal.GetScalarMultiple(2));
        }

        private Point3D GetMidpoint(CI.Geometry3D.IPoint3D firstPoint, CI.Geometry3D.IPoint3D secondPoint)
        {
            return new Point3D(
                            (firstPoint.X + secondPoint.X) / 2,
                            (firstPoint.Y + secondPoint.Y) / 2,
                            (firstPoint.Z + secondPoint.Z) / 2);
        }

        private void ProcessElement(KeyValuePair<int, RealReinforcementElement> element)
        {
            element.Value.Segments.ForEach(ApplySegmentOffset);
        }

        private void ApplySegmentOffset(ReinfSegment segment)
        {
            // Both FirstEmbedment and LastEmbedment must be set, or this throws.
            segment.Offset = ScaleByRatio(segment.Area, segment.FirstEmbedment.CirclePlacementsCount, segment.LastEmbedment.Offset);
        }

        private void ProcessElementSegments(KeyValuePair<int, RealReinforcementElement> reinforcements)
        {
            // Each segment is calculated together with its owning element.
            reinforcements.Value.Segments.ForEach(s => CalculateReinforcement(reinforcements.Value, s));
        }

        /// <summary>
        /// Signature matches a Parallel.ForEach body. Stop keeps the outer loop from starting
        /// further elements once cancellation is requested.
        /// </summary>
        private void ProcessElementsInParallel(KeyValuePair<int, RealReinforcementElement> element, ParallelLoopState state)
        {
            CancellationToken ct = Model.GetCancellationToken();
            if (ct.IsCancellationRequested)
            {
                state.Stop();
            }

            // Element keys are unique, so this map holds at most this one element, and the inner
            // Parallel.ForEach sees a single entry.
            Dictionary<int, RealReinforcementElement> dictToParalel = Elements.Where(e => e.Key == element.Key).ToDictionary(e => e.Key, e => e.Value);

            for (int i = 0; i < element.Value.Segments.Count; i++)
            {
                ReinfSegment segment = element.Value.Segments[i];
                // Parallel.ForEach returns only after its iterations finish, so segments run one
                // after another and the captured i still matches the current segment.
                Parallel.ForEach(dictToParalel,
                    (KeyValuePair<int, RealReinforcementElement> kvp, ParallelLoopState loopState) => AssignEmbedment(kvp, segment, i, loopState));
            }
        }

        /// <summary>
        /// Same per-element flow as ProcessElementsInParallel, but it assigns the opposite
        /// embedment for each segment.
        /// </summary>
        private void ProcessElementsInParallelNoResult(KeyValuePair<int, RealReinforcementElement> element, ParallelLoopState state)
        {
            CancellationToken ct = Model.GetCancellationToken();
            if (ct.IsCancellationRequested)
            {
                state.Stop();
            }

            Dictionary<int, RealReinforcementElement> dictToParalel = Elements.Where(e => e.Key == element.Key).ToDictionary(e => e.Key, e => e.Value);

            for (int i = 0; i < element.Value.Segments.Count; i++)
            {
                ReinfSegment segment = element.Value.Segments[i];
                Parallel.ForEach(dictToParalel,
                    (KeyValuePair<int, RealReinforcementElement> kvp, ParallelLoopState loopState) => AssignOppositeEmbedment(kvp, segment, i, loopState));
            }
        }
    }
}
