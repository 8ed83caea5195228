using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A circular arc of a 2D polyline from the start point through <see cref="Point"/> to its end point.
	/// </summary>
	public class CircularArcSegment2D : Segment2D, ICircularArcSegment2D
	{
		public CircularArcSegment2D()
		{
		}

		public CircularArcSegment2D(Point endPoint, Point point)
		{
			EndPoint = endPoint;
			Point = point;
		}

		/// <summary>
		/// A point of the arc between its start and end.
		/// </summary>
		public Point Point { get; set; }

		/// <summary>
		/// The centre of the circle through the start point, <see cref="Point"/> and the end point.
		/// </summary>
		public Point GetCentre(ref Point startPoint)
		{
			Point a = startPoint, b = Point, c = EndPoint;
			double d = 2.0 * ((a.X * (b.Y - c.Y)) + (b.X * (c.Y - a.Y)) + (c.X * (a.Y - b.Y)));
			double a2 = (a.X * a.X) + (a.Y * a.Y), b2 = (b.X * b.X) + (b.Y * b.Y), c2 = (c.X * c.X) + (c.Y * c.Y);
			return new Point(((a2 * (b.Y - c.Y)) + (b2 * (c.Y - a.Y)) + (c2 * (a.Y - b.Y))) / d, ((a2 * (c.X - b.X)) + (b2 * (a.X - c.X)) + (c2 * (b.X - a.X))) / d);
		}

		public double GetRadius(ref Point startPoint)
		{
			return (startPoint - GetCentre(ref startPoint)).Length;
		}

		/// <summary>
		/// The angle that the arc sweeps, in degrees: positive counterclockwise, negative clockwise.
		/// </summary>
		public double GetAngle(ref Point startPoint)
		{
			return GetSweep(ref startPoint) * 180.0 / System.Math.PI;
		}

		public override double GetLength(ref Point startPoint)
		{
			return GetRadius(ref startPoint) * System.Math.Abs(GetSweep(ref startPoint));
		}

		public override Point GetPointOnSegment(ref Point startPoint, double relativePosition)
		{
			Point centre = GetCentre(ref startPoint);
			double angle = StartAngle(ref startPoint, centre) + (relativePosition * GetSweep(ref startPoint));
			double radius = (startPoint - centre).Length;
			return new Point(centre.X + (radius * System.Math.Cos(angle)), centre.Y + (radius * System.Math.Sin(angle)));
		}

		public override Vector GetTangentOnSegment(ref Point startPoint, double relativePosition)
		{
			Point centre = GetCentre(ref startPoint);
			double sweep = GetSweep(ref startPoint);
			double angle = StartAngle(ref startPoint, centre) + (relativePosition * sweep);
			double sign = sweep < 0.0 ? -1.0 : 1.0;
			return new Vector(-System.Math.Sin(angle) * sign, System.Math.Cos(angle) * sign);
		}

		/// <summary>
		/// The end points and, of the circle's four axis points (0°, 90°, 180°, 270°), those the
		/// arc sweeps over.
		/// </summary>
		public override Rect GetBounds(ref Point startPoint)
		{
			var bounds = new Rect(startPoint, EndPoint);
			Point centre = GetCentre(ref startPoint);
			double radius = (startPoint - centre).Length;
			double start = StartAngle(ref startPoint, centre);
			double sweep = GetSweep(ref startPoint);
			for (int quarter = 0; quarter < 4; quarter++)
			{
				double axis = quarter * System.Math.PI / 2.0;
				double turn = (axis - start) % (2.0 * System.Math.PI);
				if (sweep >= 0.0)
				{
					turn = turn < 0.0 ? turn + (2.0 * System.Math.PI) : turn;
				}
				else
				{
					turn = turn > 0.0 ? turn - (2.0 * System.Math.PI) : turn;
				}

				if (System.Math.Abs(turn) <= System.Math.Abs(sweep))
				{
					bounds.Union(new Point(centre.X + (radius * System.Math.Cos(axis)), centre.Y + (radius * System.Math.Sin(axis))));
				}
			}

			return bounds;
		}

		public override ISegment2D CloneSegment()
		{
			return new CircularArcSegment2D(EndPoint, Point);
		}

		private static double StartAngle(ref Point startPoint, Point centre)
		{
			return System.Math.Atan2(startPoint.Y - centre.Y, startPoint.X - centre.X);
		}

		/// <summary>
		/// The swept angle in radians, signed by the turn from the start through the arc's point to the end.
		/// </summary>
		private double GetSweep(ref Point startPoint)
		{
			Point centre = GetCentre(ref startPoint);
			double start = StartAngle(ref startPoint, centre);
			double end = System.Math.Atan2(EndPoint.Y - centre.Y, EndPoint.X - centre.X);
			bool counterClockwise = Vector.CrossProduct(Point - startPoint, EndPoint - Point) > 0.0;
			double sweep = end - start;
			if (counterClockwise && sweep <= 0.0)
			{
				sweep += 2.0 * System.Math.PI;
			}
			else if (!counterClockwise && sweep >= 0.0)
			{
				sweep -= 2.0 * System.Math.PI;
			}

			return sweep;
		}
	}
}
