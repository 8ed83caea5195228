namespace CI.Geometry2D.Characteristics
{
	/// <summary>
	/// The characteristics of a plane section (see <see cref="ICssCharacteristics"/>): the area and
	/// its first and second moments about the axes through the origin, so that the characteristics
	/// of parts add up and subtract, as a bar's (A, x A, y A, x x A, y y A, x y A) do.
	/// </summary>
	public class Characteristics : ICssCharacteristics
	{
		public double A { get; set; }

		public double Area => A;

		/// <summary>
		/// The first moment about the x axis: the integral of y over the area.
		/// </summary>
		public double Sx { get; set; }

		/// <summary>
		/// The first moment about the y axis: the integral of x over the area.
		/// </summary>
		public double Sy { get; set; }

		public double Cgx => A == 0.0 ? 0.0 : Sy / A;

		public double Cgy => A == 0.0 ? 0.0 : Sx / A;

		public double CenterOfGravityX => Cgx;

		public double CenterOfGravityY => Cgy;

		/// <summary>
		/// The second moment about the x axis: the integral of y squared over the area.
		/// </summary>
		public double Ix { get; set; }

		/// <summary>
		/// The second moment about the y axis: the integral of x squared over the area.
		/// </summary>
		public double Iy { get; set; }

		/// <summary>
		/// The product moment about the axes: the integral of x times y over the area.
		/// </summary>
		public double Ixy { get; set; }

		public double Rgx => A == 0.0 ? 0.0 : System.Math.Sqrt(Ix / A);

		public double Rgy => A == 0.0 ? 0.0 : System.Math.Sqrt(Iy / A);

		/// <summary>
		/// The angle (radians, from the x axis) of the principal axis of the larger second moment
		/// about the centroid; 0 where the second moment is the same about every axis (a circle, a
		/// square), whose round-off would otherwise give any angle.
		/// </summary>
		public double Alpha
		{
			get
			{
				double ix = Ix - (A * Cgy * Cgy), iy = Iy - (A * Cgx * Cgx), ixy = Ixy - (A * Cgx * Cgy);
				double radius = System.Math.Sqrt((0.25 * (ix - iy) * (ix - iy)) + (ixy * ixy));
				return radius <= 1e-9 * System.Math.Abs(0.5 * (ix + iy)) ? 0.0 : 0.5 * System.Math.Atan2(-2.0 * ixy, ix - iy);
			}
		}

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
				part.Iy += ((p.X * p.X) + (p.X * q.X) + (q.X * q.X)) * cross / 12.0;
				part.Ix += ((p.Y * p.Y) + (p.Y * q.Y) + (q.Y * q.Y)) * cross / 12.0;
				part.Ixy += ((p.X * q.Y) + (2.0 * p.X * p.Y) + (2.0 * q.X * q.Y) + (q.X * p.Y)) * cross / 24.0;
			}

			Combine(part, part.A < 0.0 ? -factor : factor);
		}

		private void Combine(Characteristics other, double factor)
		{
			A += factor * other.A;
			Sx += factor * other.Sx;
			Sy += factor * other.Sy;
			Ix += factor * other.Ix;
			Iy += factor * other.Iy;
			Ixy += factor * other.Ixy;
		}
	}
}
