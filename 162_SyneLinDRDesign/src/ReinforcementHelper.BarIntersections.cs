/*
 * Splits two constraints, each a linear run of Y over an X range between two points, into pieces
 * over the sub-ranges between their sorted end X values, and in each sub-range keeps the lower
 * one, cutting at a crossing. ComputeBarIntersections gets each piece's end Y values from
 * Interpolate and places its end points along the constraint's direction. Pieces go to the
 * returned list, except constraint2 pieces over sub-ranges that constraint1 does not cover, which
 * go to the out list.
 */
namespace SyneLin.DRDesign
{
	using CI.GiCL2D;
	using CI.Math;
	using CI.MeshEngine2D;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;

	public static partial class ReinforcementHelper
	{
		/// <summary>
		/// Each tuple holds an id, start X, end X, start Y, end Y, start point and end point, and
		/// every piece built here keeps that layout.
		/// </summary>
		private static IList<Tuple<int, double, double, double, double, Point, Point>> ComputeBarIntersections(Tuple<int, double, double, double, double, Point, Point> constraint1, Tuple<int, double, double, double, double, Point, Point> constraint2, out IList<Tuple<int, double, double, double, double, Point, Point>> constraints)
		{
			Point point;
			Point point2;
			Point point3;
			Point point4;
			Point intersection;
			List<Tuple<int, double, double, double, double, Point, Point>> values = new List<Tuple<int, double, double, double, double, Point, Point>>();
			constraints = new List<Tuple<int, double, double, double, double, Point, Point>>();
			List<double> list = new List<double>();
			list.Add(constraint1.Item2);
			list.Add(constraint1.Item3);
			list.Add(constraint2.Item2);
			list.Add(constraint2.Item3);
			// The four end X values, sorted and grouped with tolerance 0.001, become the break
			// values that bound the sub-ranges.
			IList<double> source = list.OrderBy(m => m).NearEqualValues(0.001);
			// On a null return the out list is already set to an empty list.
			if (source.Count<double>() < 1 || source.Count<double>() > 4)
			{
				return null;
			}
			CI.GiCL2D.Direction direction = new CI.GiCL2D.Direction(constraint1.Item6, constraint1.Item7);
			CI.GiCL2D.Direction direction2 = new CI.GiCL2D.Direction(constraint2.Item6, constraint2.Item7);
			// Each pair of neighbouring break values forms one sub-range, so a single break value
			// gives no sub-ranges and an empty result.
			for (int i = 1; i < source.Count<double>(); i++)
			{
				double item = source.ElementAt(i - 1);
				double rangeEnd = source.ElementAt(i);
				double startValue = double.NaN;
				double endValue = double.NaN;
				// A constraint covers the sub-range only when the range lies within its own X
				// span, within 0.001; otherwise its piece keeps NaN Y values.
				if (item.IsGreaterOrEqual(constraint1.Item2, 0.001))
				{
					if (rangeEnd.IsLesserOrEqual(constraint1.Item3, 0.001))
					{
						startValue = Interpolate(constraint1, item);
						endValue = Interpolate(constraint1, rangeEnd);
					}
				}
				// Moves from constraint1's start point along its direction by the (X, Y) distance
				// from its start. When constraint1 does not cover the range, startValue and endValue are
				// NaN, so these points are NaN too.
				Point point5 = constraint1.Item6 + direction * Math.Sqrt(Math.Pow(item - constraint1.Item2, 2.0) + Math.Pow(startValue - constraint1.Item4, 2.0));
				Point point6 = constraint1.Item6 + direction * Math.Sqrt(Math.Pow(rangeEnd - constraint1.Item2, 2.0) + Math.Pow(endValue - constraint1.Item4, 2.0));
				Tuple<int, double, double, double, double, Point, Point> constraint3 = new Tuple<int, double, double, double, double, Point, Point>(constraint1.Item1, item, rangeEnd, startValue, endValue, point5, point6);
				startValue = double.NaN;
				endValue = double.NaN;
				if (item.IsGreaterOrEqual(constraint2.Item2, 0.001))
				{
					if (rangeEnd.IsLesserOrEqual(constraint2.Item3, 0.001))
					{
						startValue = Interpolate(constraint2, item);
						endValue = Interpolate(constraint2, rangeEnd);
						point5 = constraint2.Item6 + direction2 * Math.Sqrt(Math.Pow(item - constraint2.Item2, 2.0) + Math.Pow(startValue - constraint2.Item4, 2.0));
						point6 = constraint2.Item6 + direction2 * Math.Sqrt(Math.Pow(rangeEnd - constraint2.Item2, 2.0) + Math.Pow(endValue - constraint2.Item4, 2.0));
						Tuple<int, double, double, double, double, Point, Point> constraint4 = new Tuple<int, double, double, double, double, Point, Point>(constraint2.Item1, item, rangeEnd, startValue, endValue, point5, point6);
						// When constraint1 does not cover this sub-range, the constraint2 piece
						// goes to the out list and not to the returned list.
						if (double.IsNaN(constraint3.Item4) || double.IsNaN(constraint3.Item5))
						{
							constraints.Add(constraint4);
							continue;
						}
						point = new Point(constraint3.Item2, constraint3.Item4);
						point2 = new Point(constraint3.Item3, constraint3.Item5);
						point3 = new Point(constraint4.Item2, constraint4.Item4);
						point4 = new Point(constraint4.Item3, constraint4.Item5);
						// When the two pieces overlap, the one with the lower start Y is kept, and
						// a tie keeps constraint1's piece.
						if (MathHelper.SegmentsOverlap(point, point2, point3, point4, 0.001) != 0)
						{
							values.Add(constraint3.Item4.IsLesserOrEqual(constraint4.Item4, 0.001) ? constraint3 : constraint4);
							continue;
						}
						CI.GiCL2D.Direction segmentDirection1 = new CI.GiCL2D.Direction(point, point2);
						CI.GiCL2D.Direction segmentDirection2 = new CI.GiCL2D.Direction(point3, point4);
						// Lines that never meet keep one piece whole, chosen by lower start Y as
						// for overlaps.
						if (MathHelper.Intersect2(point, segmentDirection1.ToVector(), point3, segmentDirection2.ToVector(), out intersection, 1E-12) == IntersectionResult.NoIntersection)
						{
							values.Add(constraint3.Item4.IsLesserOrEqual(constraint4.Item4, 0.001) ? constraint3 : constraint4);
							continue;
						}
						// A crossing counts only when it lies strictly inside the current sub-range
						// (item, rangeEnd). Otherwise the lower-start piece is kept whole by the
						// fallback below.
						if (intersection.X.IsGreater(item, 0.001))
						{
							if (intersection.X.IsLesser(rangeEnd, 0.001))
							{
								// Example: constraint1 runs X 0..10 with Y 0..10 and constraint2
								// runs X 2..8 with Y 8..2, giving sub-ranges 0..2, 2..8 and 8..10.
								// In 2..8 the pieces run Y 2..8 and 8..2 and cross at (5, 5).
								// Constraint1 has the lower start Y, so it supplies 2..5.
								if (constraint3.Item4.IsLesserOrEqual(constraint4.Item4, 0.001))
								{
									Point vertice = constraint1.Item6 + direction * Math.Sqrt(Math.Pow(intersection.X - constraint1.Item2, 2.0) + Math.Pow(intersection.Y - constraint1.Item4, 2.0));
									values.Add(new Tuple<int, double, double, double, double, Point, Point>(constraint3.Item1, constraint3.Item2, intersection.X, constraint3.Item4, intersection.Y, constraint3.Item6, vertice));
								}
								else
								{
									Point point8 = constraint2.Item6 + direction2 * Math.Sqrt(Math.Pow(intersection.X - constraint2.Item2, 2.0) + Math.Pow(intersection.Y - constraint2.Item4, 2.0));
									values.Add(new Tuple<int, double, double, double, double, Point, Point>(constraint4.Item1, constraint4.Item2, intersection.X, constraint4.Item4, intersection.Y, constraint4.Item6, point8));
								}
								// The second half comes from the piece with the lower end Y. In
								// the example that is constraint2, which supplies 5..8, so the
								// result follows the lower of the two lines on both sides of the
								// crossing.
								if (constraint3.Item5.IsLesserOrEqual(constraint4.Item5, 0.001))
								{
									Point point9 = constraint1.Item6 + direction * Math.Sqrt(Math.Pow(intersection.X - constraint1.Item2, 2.0) + Math.Pow(intersection.Y - constraint1.Item4, 2.0));
									values.Add(new Tuple<int, double, double, double, double, Point, Point>(constraint3.Item1, intersection.X, constraint3.Item3, intersection.Y, constraint3.Item5, point9, constraint3.Item7));
									continue;
								}
								Point point10 = constraint2.Item6 + direction2 * Math.Sqrt(Math.Pow(intersection.X - constraint2.Item2, 2.0) + Math.Pow(intersection.Y - constraint2.Item4, 2.0));
								values.Add(new Tuple<int, double, double, double, double, Point, Point>(constraint4.Item1, intersection.X, constraint4.Item3, intersection.Y, constraint4.Item5, point10, constraint4.Item7));
								continue;
							}
						}
						values.Add(constraint3.Item4.IsLesserOrEqual(constraint4.Item4, 0.001) ? constraint3 : constraint4);
						continue;
					}
				}
				// Reached when constraint2 does not cover the sub-range; constraint1's piece is
				// added only if it covers it, so a sub-range that neither covers adds nothing.
				if (!double.IsNaN(constraint3.Item4) && !double.IsNaN(constraint3.Item5))
				{
					values.Add(constraint3);
				}
			}
			return values;
		}

		private static double Interpolate(Tuple<int, double, double, double, double, Point, Point> constraint, double i_cors)
		{
			return Interpolate(constraint.Item2, constraint.Item3, constraint.Item4, constraint.Item5, i_cors);
		}

		/// <summary>
		/// Linear interpolation of Y at i_cors along the line through (ax, ay) and (bx, by); it is
		/// not clamped to the span. Example: ax 0, bx 10, ay 0, by 10 and i_cors 2 give 2.
		/// </summary>
		private static double Interpolate(double ax, double bx, double ay, double by, double i_cors)
		{
			// An X span narrower than 0.001 would divide by almost zero, so such a span returns
			// the start Y instead.
			if (!ax.IsEqual(bx, 0.001))
			{
				return ay + (((i_cors - ax) / (bx - ax)) * (by - ay));
			}
			return ay;
		}
	}
}
