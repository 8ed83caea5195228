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
		/// For each corner angle, casts a line through the corner point both ways across the
		/// outline and openings. Returns one entry per corner only when exactly one side meets the
		/// boundary: the corner point, the direction scaled to the nearest crossing, and the
		/// corner's angle value. A null or empty nodeAngles gives an empty list.
		/// </summary>
		public static IList<Tuple<NodeKey, Point, Vector, double>> GetCornenCrackDirection(IDictionary<NodeKey, Tuple<double, Vector>> nodeAngles, IRegion2D fullRegion, IDictionary<int, Point> mappedNodes, IDictionary<int, Point> mappedPoints)
		{
            IList<Tuple<NodeKey, Point, Vector, double>> l = new List<Tuple<NodeKey, Point, Vector, double>>();
			if (!object.ReferenceEquals(nodeAngles, null))
			{
				if (nodeAngles.Count <= 0)
				{
					return l;
				}
				Rect rect = fullRegion.Outline.BoundingBox();
				// The diagonal of the outline's bounding box is the longest length that fits
				// inside it, so a ray this long from a corner reaches every edge it can meet. For
				// a 3 x 4 box the length is 5.
				double rayLength = System.Math.Sqrt(rect.Width * rect.Width + rect.Height * rect.Height);
				using (IEnumerator<KeyValuePair<NodeKey, Tuple<double, Vector>>> enumerator = nodeAngles.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<NodeKey, Tuple<double, Vector>> current = enumerator.Current;
                        // IsNode chooses which map the Id is looked up in. An Id absent from that
                        // map throws KeyNotFoundException.
                        Point point = ((current.Key.IsNode) ? mappedNodes[current.Key.Id] : mappedPoints[current.Key.Id]);
                        Vector value = current.Value.Item2;
						// The direction is made unit length so that multiplying by a distance
						// later gives a vector exactly that long.
						value.Normalize();
                        Vector vector = value * rayLength;
                        Vector vector2 = (-value) * rayLength;
                        double forwardDistance = double.NaN;
                        double backwardDistance = double.NaN;
                        // Each segment is taken as the straight chord from the previous end point
                        // to its own end point. value2 carries the previous end point, starting at
                        // the outline's StartPoint.
                        Point value2 = fullRegion.Outline.StartPoint;
                        IEnumerator<ISegment2D> enumerator2 = fullRegion.Outline.Segments.GetEnumerator();
                        try
                        {
                            while (enumerator2.MoveNext())
                            {
                                ISegment2D item = enumerator2.Current;
                                Vector value3 = item.EndPoint - value2;
                                // If a segment meets the forward ray, the backward ray is not
                                // tested against that same segment.
                                if (Geometry2D.IntersectSegments(point, vector, value2, value3, out var intersectionpoint, 0.001) == IntersectionInfo.Intersect)
                                {
                                    Vector vector3 = intersectionpoint - point;
                                    double outlineForwardHit = vector3.Length;
                                    // A crossing at the corner point itself has zero length,
                                    // because the corner lies on the boundary. It is ignored so
                                    // that it cannot become the minimum.
                                    if (!outlineForwardHit.IsZero(1E-09))
                                    {
                                        // NaN means no crossing has been found yet on this side.
                                        if (double.IsNaN(forwardDistance))
                                        {
                                            forwardDistance = outlineForwardHit;
                                        }
                                        else
                                        {
                                            forwardDistance = System.Math.Min(outlineForwardHit, forwardDistance);
                                        }
                                    }
                                }
                                else if (Geometry2D.IntersectSegments(point, vector2, value2, value3, out var intersectionpoint2, 0.001) == IntersectionInfo.Intersect)
                                {
                                    Vector vector4 = intersectionpoint2 - point;
                                    double outlineBackwardHit = vector4.Length;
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
                                value2 = item.EndPoint;
                            }
                        }
                        finally
                        {
                            if (enumerator2 != null)
                            {
                                enumerator2.Dispose();
                            }
                        }
                        IEnumerator<IPolyLine2D> enumerator3 = fullRegion.Openings.GetEnumerator();
                        try
                        {
                            while (enumerator3.MoveNext())
                            {
                                IPolyLine2D item2 = enumerator3.Current;
                                // Each opening is walked from its own start point, so the chords
                                // never join one polyline to another.
                                value2 = item2.StartPoint;
                                IEnumerator<ISegment2D> enumerator4 = item2.Segments.GetEnumerator();
                                try
                                {
                                    while (enumerator4.MoveNext())
                                    {
                                        ISegment2D item3 = enumerator4.Current;
                                        Vector value4 = item3.EndPoint - value2;
                                        if (Geometry2D.IntersectSegments(point, vector, value2, value4, out var intersectionpoint3, 0.001) == IntersectionInfo.Intersect)
                                        {
                                            Vector vector5 = intersectionpoint3 - point;
                                            double openingForwardHit = vector5.Length;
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
                                        else if (Geometry2D.IntersectSegments(point, vector2, value2, value4, out var intersectionpoint4, 0.001) == IntersectionInfo.Intersect)
                                        {
                                            Vector vector6 = intersectionpoint4 - point;
                                            double openingBackwardHit = vector6.Length;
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
                                        value2 = item3.EndPoint;
                                    }
                                }
                                finally
                                {
                                    if (enumerator4 != null)
                                    {
                                        enumerator4.Dispose();
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (enumerator3 != null)
                            {
                                enumerator3.Dispose();
                            }
                        }
                        // A corner with crossings on both sides, or on neither, adds nothing. Only
                        // the side with a crossing produces an entry, so at most one of the two
                        // Adds below runs.
                        if (double.IsNaN(forwardDistance) || double.IsNaN(backwardDistance))
                        {
                            if (!double.IsNaN(forwardDistance))
                            {
                                // The forward result keeps the original direction, scaled to the
                                // nearest crossing length.
                                Vector vector7 = value * forwardDistance;
                                l.Add(Tuple.Create(current.Key, point, vector7, current.Value.Item1));
                            }
                            if (!double.IsNaN(backwardDistance))
                            {
                                // The backward result points opposite to the given direction,
                                // scaled to the nearest backward crossing.
                                Vector vector8 = (-value) * backwardDistance;
                                l.Add(Tuple.Create(current.Key, point, vector8, current.Value.Item1));
                            }
                        }
                    }
				}
			}
			return l;
		}
	}
}
