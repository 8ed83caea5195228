/*
 * Finds bar elements near a 2D shell element and tests whether a point falls within the embedment
 * zones around a bar axis. GetClosedElements1DTo2D builds a size measure from the shell's corners,
 * enlarged per bar by its largest tuple values. IsInterferenceElement1DToPoint extends the bar
 * axis, projects the point on it through PointToLineDistance, picks the zone by projection
 * parameter and compares the side distance with that zone's width.
 */
using AnalysisModel;
using CI.Geometry2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Check
{
	public static partial class CheckValue2DTools
	{
		public static IList<Tuple<IFemElement1D, IList<Tuple<double, double, double>>>> GetClosedElements1DTo2D(IFemElement2D femElement,
			IEnumerable<Tuple<IFemElement1D, IList<Tuple<double, double, double>>>> femElements1, IDictionary<int, Point> mapPoints)
		{
			List<Tuple<IFemElement1D, IList<Tuple<double, double, double>>>> result = new List<Tuple<IFemElement1D, IList<Tuple<double, double, double>>>>();

			double area;

			Point A = mapPoints[femElement.FirstNodeId];
			Point B = mapPoints[femElement.SecondNodeId];
			Point C = mapPoints[femElement.ThirdNodeId];

			if (femElement.FourthNodeExists)
			{
				Point D = mapPoints[((IFemElement2D_4)femElement).FourthNodeId];

				// For a quad the measure is twice the longer diagonal, so diagonals 3 and 4 give
				// 8.
				area = 2 * Math.Max((C - A).Length, (D - B).Length);
			}
			else
			{
				// For a triangle the measure is twice the longest edge.
				area = 2 * Math.Max(Math.Max((B - A).Length, (C - B).Length), (A - C).Length);
			}

			foreach (var femElement1 in femElements1)
			{
				double meas = area;
				if (femElement1.Item2.Count > 0)
				{
					// An empty list leaves the measure at the shell value.
					meas += Math.Max(femElement1.Item2.Max(item => item.Item1), femElement1.Item2.Max(item => item.Item2));
				}

				// A bar matches when either end node lies within the measure from corner A, plus
				// 1E-6.
				if ((mapPoints[femElement1.Item1.FirstNodeId] - A).Length - meas < 1E-6)
				{
					result.Add(femElement1);
				}
				else if ((mapPoints[femElement1.Item1.SecondNodeId] - A).Length - meas < 1E-6)
				{
					result.Add(femElement1);
				}
			}

			// Returns null instead of an empty list, so callers must check for null.
			return result.Count > 0 ? result : null;
		}

		public static bool IsInterferenceElement1DToPoint(Point p, Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> element1D,
			IDictionary<int, Point> mapPoints, double baseElementSize, out double relative, out double distance)
		{
			Vector direction = element1D.Item1.Item2;
			// Vector is a struct, so only this local copy is normalized.
			direction.Normalize();

			Point S = element1D.Item1.Item1 + (direction * (baseElementSize / 2d));
			Vector QP = element1D.Item1.Item2 + (direction * (baseElementSize));

			// A NaN distance means the projection falls at or beyond a segment end, and the method
			// then returns false.
			distance = PointToLineDistance(ref S, ref QP, ref p, true, out relative, out var positionPoint);

			double zoneStart = 0;

			if (!double.IsNaN(distance))
			{
				// if the point lies on the line
				if (positionPoint == PointRelatedToLine.OnLine)
				{
					return true;
				}

				for (int i = 0; i < element1D.Item2.Count; i++)
				{
					var range = element1D.Item2[i];

					double zoneEnd = 1.0;
					if (i < element1D.Item2.Count - 1)
					{
						// Each zone ends where the next begins and the last ends at 1.0; with a
						// second zone at ContLen 0.4, relative 0.5 falls in that second zone.
						zoneEnd = element1D.Item2[i + 1].ContLen;
					}

					if (relative >= zoneStart - 1E-10 && relative <= zoneEnd + 1E-10)
					{
						// The left side uses the absolute effective width and the right side the
						// inactive width, each widened by half the base size.
						if (positionPoint == PointRelatedToLine.Left)
						{
							if (GeometryHelper.IsZero(distance, Math.Abs(range.EffectiveWidth) + baseElementSize / 2, 1E-10))
							{
								return true;
							}
						}
						else if (positionPoint == PointRelatedToLine.Right)
						{
							if (GeometryHelper.IsZero(distance, range.InactWidth + baseElementSize / 2, 1E-10))
							{
								return true;
							}
						}
						return false;
					}

					zoneStart = zoneEnd;
				}

				// A projection that no zone covers still counts as interference.
				return true;
			}

			return false;
		}

		internal static double PointToLineDistance(ref Point p, ref Vector d, ref Point A, bool isSegment, out double relative, out PointRelatedToLine sign, double eps = 1e-12)
		{
			Vector v = A - p;
			// The parameter is 0 at p and 1 at p + d.
			relative = Vector.Multiply(v, d) / d.LengthSquared;
			if (isSegment)
			{
				if (relative <= eps || relative >= 1.0 - eps)
				{
					sign = PointRelatedToLine.OnLine;
					return double.NaN;
				}
			}

			Point point = p + d * relative;
			Vector v2 = A - point;
			double num = Vector.CrossProduct(d, v2);
			// A positive cross product puts A left of d, a negative one right.
			sign = ((GeometryHelper.IsZero(num, eps)) ? PointRelatedToLine.OnLine :
				((!(num > 0.0)) ? PointRelatedToLine.Right :
				PointRelatedToLine.Left));

			return Point.Subtract(A, point).Length;
		}
	}
}
