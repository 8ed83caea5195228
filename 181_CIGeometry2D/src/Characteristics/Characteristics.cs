namespace CI.Geometry2D.Characteristics
{
	/// <summary>
	/// The characteristics of a plane section (see <see cref="ICssCharacteristics"/>). It keeps the
	/// integrals about the origin, so that the characteristics of parts add up and subtract.
	/// </summary>
	public class Characteristics : ICssCharacteristics
	{
		/// <summary>
		/// The integral of x squared over the area.
		/// </summary>
		private double xx;

		/// <summary>
		/// The integral of y squared over the area.
		/// </summary>
		private double yy;

		/// <summary>
		/// The integral of x times y over the area.
		/// </summary>
		private double xy;

		public double A { get; private set; }

		public double Area => A;

		public double Sx { get; private set; }

		public double Sy { get; private set; }

		public double Cgx => A == 0.0 ? 0.0 : Sy / A;

		public double Cgy => A == 0.0 ? 0.0 : Sx / A;

		public double CenterOfGravityX => Cgx;

		public double CenterOfGravityY => Cgy;

		public double Ix => yy - (A * Cgy * Cgy);

		public double Iy => xx - (A * Cgx * Cgx);

		/// <summary>
		/// The product moment about the centroidal axes.
		/// </summary>
		public double Ixy => xy - (A * Cgx * Cgy);

		public double Rgx => A == 0.0 ? 0.0 : System.Math.Sqrt(Ix / A);

		public double Rgy => A == 0.0 ? 0.0 : System.Math.Sqrt(Iy / A);

		/// <summary>
		/// The angle (radians, from the x axis) of the principal axis of the larger second moment.
		/// </summary>
		public double Alpha => 0.5 * System.Math.Atan2(-2.0 * Ixy, Ix - Iy);

		public void Add(Characteristics other)
		{
			Combine(other, 1.0);
		}

		public void Subtract(Characteristics other)
		{
			Combine(other, -1.0);
		}

		/// <summary>
		/// Adds the closed polygon's integrals (Green's theorem), with the sign of its orientation
		/// turned by the factor: a counterclockwise polygon with factor 1 adds its area.
		/// </summary>
		internal void AddPolygon(System.Collections.Generic.IList<System.Windows.Point> points, double factor)
		{
			var part = new Characteristics();
			for (int i = 0, n = points.Count; i < n; i++)
			{
				System.Windows.Point p = points[i], q = points[(i + 1) % n];
				double cross = (p.X * q.Y) - (q.X * p.Y);
				part.A += cross / 2.0;
				part.Sy += (p.X + q.X) * cross / 6.0;
				part.Sx += (p.Y + q.Y) * cross / 6.0;
				part.xx += ((p.X * p.X) + (p.X * q.X) + (q.X * q.X)) * cross / 12.0;
				part.yy += ((p.Y * p.Y) + (p.Y * q.Y) + (q.Y * q.Y)) * cross / 12.0;
				part.xy += ((p.X * q.Y) + (2.0 * p.X * p.Y) + (2.0 * q.X * q.Y) + (q.X * p.Y)) * cross / 24.0;
			}

			Combine(part, part.A < 0.0 ? -factor : factor);
		}

		private void Combine(Characteristics other, double factor)
		{
			A += factor * other.A;
			Sx += factor * other.Sx;
			Sy += factor * other.Sy;
			xx += factor * other.xx;
			yy += factor * other.yy;
			xy += factor * other.xy;
		}
	}
}
