using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A parabolic arc from the segment's start point through <see cref="Point"/> to its end point:
	/// the quadratic Bézier curve that passes through Point at its parameter's middle (with Point
	/// half-way in X, the parabola of a vertical axis that a tendon span follows).
	/// </summary>
	public class ParabolicArcSegment2D : Segment2D
	{
		public ParabolicArcSegment2D()
		{
		}

		public ParabolicArcSegment2D(Point endPoint, Point point)
		{
			EndPoint = endPoint;
			Point = point;
		}

		/// <summary>The point the arc passes through at its parameter's middle.</summary>
		public Point Point { get; set; }

		/// <summary>The Bézier control point: where the tangents at the two ends meet.</summary>
		public Point GetControlPoint(ref Point startPoint)
		{
			return new Point((2.0 * Point.X) - ((startPoint.X + EndPoint.X) / 2.0), (2.0 * Point.Y) - ((startPoint.Y + EndPoint.Y) / 2.0));
		}

		/// <summary>The angle (degrees) the tangent turns through from start to end; positive anticlockwise.</summary>
		public double GetAngle(ref Point startPoint)
		{
			Point control = GetControlPoint(ref startPoint);
			Vector first = control - startPoint, last = EndPoint - control;
			return System.Math.Atan2(Vector.CrossProduct(first, last), first * last) * 180.0 / System.Math.PI;
		}

		/// <summary>
		/// The smallest curvature along the arc (signed, positive anticlockwise): the curvature of a
		/// parabola is least where its speed is greatest, which on the arc is at one of its ends.
		/// </summary>
		public double GetMinimalCurvature(ref Point startPoint)
		{
			Point control = GetControlPoint(ref startPoint);
			Vector first = 2.0 * (control - startPoint), last = 2.0 * (EndPoint - control);
			double speed = System.Math.Max(first.Length, last.Length);
			if (speed == 0.0)
			{
				return 0.0;
			}

			Vector second = last - first;
			return Vector.CrossProduct(first, second) / (speed * speed * speed);
		}

		public override double GetLength(ref Point startPoint)
		{
			return LengthTo(ref startPoint, 1.0);
		}

		public override Point GetPointOnSegment(ref Point startPoint, double relativePosition)
		{
			return PointAt(ref startPoint, ParameterAt(ref startPoint, relativePosition));
		}

		public override Vector GetTangentOnSegment(ref Point startPoint, double relativePosition)
		{
			Vector tangent = Derivative(ref startPoint, ParameterAt(ref startPoint, relativePosition));
			if (tangent.Length == 0.0)
			{
				tangent = EndPoint - startPoint;
			}

			tangent.Normalize();
			return tangent;
		}

		/// <summary>The end points and the arc's extreme points in X and in Y.</summary>
		public override Rect GetBounds(ref Point startPoint)
		{
			var bounds = new Rect(startPoint, EndPoint);
			Point control = GetControlPoint(ref startPoint);
			foreach (double t in new[] { Extreme(startPoint.X, control.X, EndPoint.X), Extreme(startPoint.Y, control.Y, EndPoint.Y) })
			{
				if (t > 0.0 && t < 1.0)
				{
					bounds.Union(PointAt(ref startPoint, t));
				}
			}

			return bounds;
		}

		public override ISegment2D CloneSegment()
		{
			return new ParabolicArcSegment2D(EndPoint, Point);
		}

		// The parameter where a coordinate of the curve has its extreme (NaN where it runs straight).
		private static double Extreme(double start, double control, double end)
		{
			double denominator = start - (2.0 * control) + end;
			return denominator == 0.0 ? double.NaN : (start - control) / denominator;
		}

		private Point PointAt(ref Point startPoint, double t)
		{
			Point control = GetControlPoint(ref startPoint);
			double s = 1.0 - t;
			return new Point((s * s * startPoint.X) + (2.0 * s * t * control.X) + (t * t * EndPoint.X), (s * s * startPoint.Y) + (2.0 * s * t * control.Y) + (t * t * EndPoint.Y));
		}

		private Vector Derivative(ref Point startPoint, double t)
		{
			Point control = GetControlPoint(ref startPoint);
			return (2.0 * (1.0 - t) * (control - startPoint)) + (2.0 * t * (EndPoint - control));
		}

		// The arc's length from its start to the parameter t (Simpson's rule on the speed, which is
		// smooth, over 64 steps).
		private double LengthTo(ref Point startPoint, double t)
		{
			const int steps = 64;
			double h = t / steps, sum = 0.0;
			for (int i = 0; i <= steps; i++)
			{
				double weight = (i == 0 || i == steps) ? 1.0 : (i % 2 == 1 ? 4.0 : 2.0);
				sum += weight * Derivative(ref startPoint, i * h).Length;
			}

			return sum * h / 3.0;
		}

		// The parameter at the relative position of the arc's length, by bisection.
		private double ParameterAt(ref Point startPoint, double relativePosition)
		{
			double target = relativePosition * GetLength(ref startPoint);
			double low = 0.0, high = 1.0;
			for (int i = 0; i < 50; i++)
			{
				double middle = (low + high) / 2.0;
				if (LengthTo(ref startPoint, middle) < target)
				{
					low = middle;
				}
				else
				{
					high = middle;
				}
			}

			return (low + high) / 2.0;
		}
	}
}
