/*
 * For each corner in a map of crack angles and directions, finds how far a straight line through
 * the corner runs before it meets the region's outline or an opening edge, and returns the
 * resulting crack vectors. The corner's position comes from one of two id-to-point maps, and its
 * direction is cast both ways as rays long enough to cross the whole region. Every edge is reduced
 * to the straight chord between consecutive end points before it is intersected. The nearest
 * nonzero hit on each side is kept, and a result is added only when exactly one side found a hit.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CI.Geometry2D;
using CI.Math;

namespace SyneLin.DRDesignCalculator.Check
{
	public static partial class CheckValue2DTools
	{
		/// <summary>
		/// Each returned tuple holds the corner key, its mapped position, the crack vector (unit
		/// direction scaled to the hit distance) and the angle taken unchanged from the input
		/// entry's first item.
		/// </summary>
		public static IList<Tuple<NodeKey, Point, Vector, double>> GetCornenCrackDirection(IDictionary<NodeKey, Tuple<double, Vector>> nodeAngles, IRegion2D fullRegion, IDictionary<int, Point> mappedNodes, IDictionary<int, Point> mappedPoints)
		{
            IList<Tuple<NodeKey, Point, Vector, double>> crackDirections = new List<Tuple<NodeKey, Point, Vector, double>>();
			// A null map falls through to return the empty list, as does an empty map via the
			// early return below.
			if (!object.ReferenceEquals(nodeAngles, null))
			{
				if (nodeAngles.Count <= 0)
				{
					return crackDirections;
				}
				// Only the outline's bounding box is used, so opening edges never enlarge it;
				// openings lie inside the outline, so they stay within it.
				Rect rect = fullRegion.Outline.BoundingBox();
				// The box diagonal is the longest distance between any two points in the box, so a
				// ray this long from any corner inside it reaches past every edge. Example: a 3 by
				// 4 box gives a length of 5.
				double rayLength = System.Math.Sqrt(rect.Width * rect.Width + rect.Height * rect.Height);
				using (IEnumerator<KeyValuePair<NodeKey, Tuple<double, Vector>>> angleEnumerator = nodeAngles.GetEnumerator())
				{
					while (angleEnumerator.MoveNext())
					{
						KeyValuePair<NodeKey, Tuple<double, Vector>> cornerAngle = angleEnumerator.Current;
                        // The key's IsNode flag picks the map; an id missing from the chosen map
                        // makes the dictionary indexer throw KeyNotFoundException.
                        Point point = ((cornerAngle.Key.IsNode) ? mappedNodes[cornerAngle.Key.Id] : mappedPoints[cornerAngle.Key.Id]);
                        Vector direction = cornerAngle.Value.Item2;
						// The direction is normalized so that scaling by a hit distance later
						// gives a vector whose length equals that distance.
						direction.Normalize();
                        Vector forwardRay = direction * rayLength;
                        Vector backwardRay = (-direction) * rayLength;
                        // NaN marks "no hit yet" for each side, which both the min updates and the
                        // final selection test for.
                        double forwardDistance = double.NaN;
                        double backwardDistance = double.NaN;
                        // Each segment is taken as the straight chord from the previous end point
                        // to its own end point. chordStart carries the previous end point, starting at
                        // the outline's StartPoint.
                        Point chordStart = fullRegion.Outline.StartPoint;
                        IEnumerator<ISegment2D> segmentEnumerator = fullRegion.Outline.Segments.GetEnumerator();
                        try
                        {
                            while (segmentEnumerator.MoveNext())
                            {
                                ISegment2D segment = segmentEnumerator.Current;
                                Vector chord = segment.EndPoint - chordStart;
                                // The backward ray is tested only when the forward ray misses this
                                // chord, so one chord adds at most one hit, to one side.
                                if (Geometry2D.IntersectSegments(point, forwardRay, chordStart, chord, out var intersectionpoint, 0.001) == IntersectionInfo.Intersect)
                                {
                                    Vector forwardOffset = intersectionpoint - point;
                                    double outlineForwardHit = forwardOffset.Length;
                                    // A zero-length hit is the corner itself lying on this edge,
                                    // so it is ignored; otherwise each ray would report the start
                                    // point as the nearest crossing.
                                    if (!outlineForwardHit.IsZero(1E-09))
                                    {
                                        if (double.IsNaN(forwardDistance))
                                        {
                                            forwardDistance = outlineForwardHit;
                                        }
                                        else
                                        {
                                            // Keeping the minimum chooses the first edge the crack
                                            // would reach, not the far side of the region.
                                            // Example: forward hits at 2.5 and 7.0 leave 2.5.
                                            forwardDistance = System.Math.Min(outlineForwardHit, forwardDistance);
                                        }
                                    }
                                }
                                else if (Geometry2D.IntersectSegments(point, backwardRay, chordStart, chord, out var intersectionpoint2, 0.001) == IntersectionInfo.Intersect)
                                {
                                    // Mirrors the forward case for the opposite ray, with the same
                                    // zero-distance rule and minimum.
                                    Vector backwardOffset = intersectionpoint2 - point;
                                    double outlineBackwardHit = backwardOffset.Length;
                                    if (!outlineBackwardHit.IsZero(1E-09))
                                    {
                                        if (double.IsNaN(backwardDistance))
                                        {
                                            backwardDistance = outlineBackwardHit;
                                        }
                                        else
                                        {
                                            backwardDistance = System.Math.Min(outlineBackwardHit, backwardDistance);
                                        }
                                    }
                                }
                                // The next chord starts at this segment's end point, so the chords
                                // follow the outline without gaps.
                                chordStart = segment.EndPoint;
                            }
                        }
                        finally
                        {
                            if (segmentEnumerator != null)
                            {
                                segmentEnumerator.Dispose();
                            }
                        }
                        // Opening edges are tested against the same rays and update the same two
                        // distances, so an opening nearer than the outline shortens the crack.
                        IEnumerator<IPolyLine2D> openingEnumerator = fullRegion.Openings.GetEnumerator();
                        try
                        {
                            while (openingEnumerator.MoveNext())
                            {
                                IPolyLine2D opening = openingEnumerator.Current;
                                // Each opening restarts the chord chain at its own StartPoint, so
                                // no chord joins the end of one polyline to the start of the next.
                                chordStart = opening.StartPoint;
                                IEnumerator<ISegment2D> openingSegmentEnumerator = opening.Segments.GetEnumerator();
                                try
                                {
                                    while (openingSegmentEnumerator.MoveNext())
                                    {
                                        ISegment2D openingSegment = openingSegmentEnumerator.Current;
                                        Vector openingChord = openingSegment.EndPoint - chordStart;
                                        if (Geometry2D.IntersectSegments(point, forwardRay, chordStart, openingChord, out var intersectionpoint3, 0.001) == IntersectionInfo.Intersect)
                                        {
                                            Vector openingForwardOffset = intersectionpoint3 - point;
                                            double openingForwardHit = openingForwardOffset.Length;
                                            if (!openingForwardHit.IsZero(1E-09))
                                            {
                                                if (double.IsNaN(forwardDistance))
                                                {
                                                    forwardDistance = openingForwardHit;
                                                }
                                                else
                                                {
                                                    forwardDistance = System.Math.Min(openingForwardHit, forwardDistance);
                                                }
                                            }
                                        }
                                        else if (Geometry2D.IntersectSegments(point, backwardRay, chordStart, openingChord, out var intersectionpoint4, 0.001) == IntersectionInfo.Intersect)
                                        {
                                            Vector openingBackwardOffset = intersectionpoint4 - point;
                                            double openingBackwardHit = openingBackwardOffset.Length;
                                            if (!openingBackwardHit.IsZero(1E-09))
                                            {
                                                if (double.IsNaN(backwardDistance))
                                                {
                                                    backwardDistance = openingBackwardHit;
                                                }
                                                else
                                                {
                                                    backwardDistance = System.Math.Min(openingBackwardHit, backwardDistance);
                                                }
                                            }
                                        }
                                        chordStart = openingSegment.EndPoint;
                                    }
                                }
                                finally
                                {
                                    if (openingSegmentEnumerator != null)
                                    {
                                        openingSegmentEnumerator.Dispose();
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (openingEnumerator != null)
                            {
                                openingEnumerator.Dispose();
                            }
                        }
                        // A corner gets a result only when one side has a hit and the other has
                        // none; when both sides hit, or neither does, nothing is added for that
                        // corner. Example: forward 2.5 and backward NaN add one forward crack of
                        // length 2.5.
                        if (double.IsNaN(forwardDistance) || double.IsNaN(backwardDistance))
                        {
                            if (!double.IsNaN(forwardDistance))
                            {
                                // Because the direction is a unit vector, the forward crack's
                                // length equals the forward distance.
                                Vector forwardCrack = direction * forwardDistance;
                                crackDirections.Add(Tuple.Create(cornerAngle.Key, point, forwardCrack, cornerAngle.Value.Item1));
                            }
                            if (!double.IsNaN(backwardDistance))
                            {
                                // The backward crack points opposite the input direction and has
                                // the length of the backward hit.
                                Vector backwardCrack = (-direction) * backwardDistance;
                                crackDirections.Add(Tuple.Create(cornerAngle.Key, point, backwardCrack, cornerAngle.Value.Item1));
                            }
                        }
                    }
				}
			}
			// The list holds at most one entry per input corner and follows the map's enumeration
			// order.
			return crackDirections;
		}
	}
}
