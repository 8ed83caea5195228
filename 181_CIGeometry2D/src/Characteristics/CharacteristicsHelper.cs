namespace CI.Geometry2D.Characteristics
{
	/// <summary>
	/// Works with the characteristics of plane sections (<see cref="Characteristics"/>).
	/// </summary>
	public static class CharacteristicsHelper
	{
		/// <summary>
		/// The characteristics of the section moved by (dx, dy) and then turned by the angle
		/// (radians, counterclockwise) about the origin: the same area with its first and second
		/// moments about the axes after the move (parallel axis theorem) and the turn.
		/// </summary>
		public static Characteristics Transform(Characteristics source, double dx, double dy, double angle)
		{
			double a = source.A;
			double sy = source.Sy + (dx * a);
			double sx = source.Sx + (dy * a);
			double iy = source.Iy + (2.0 * dx * source.Sy) + (dx * dx * a);
			double ix = source.Ix + (2.0 * dy * source.Sx) + (dy * dy * a);
			double ixy = source.Ixy + (dx * source.Sx) + (dy * source.Sy) + (dx * dy * a);

			double c = System.Math.Cos(angle);
			double s = System.Math.Sin(angle);
			return new Characteristics
			{
				A = a,
				Sy = (c * sy) - (s * sx),
				Sx = (s * sy) + (c * sx),
				Iy = (c * c * iy) - (2.0 * c * s * ixy) + (s * s * ix),
				Ix = (s * s * iy) + (2.0 * c * s * ixy) + (c * c * ix),
				Ixy = (c * s * (iy - ix)) + (((c * c) - (s * s)) * ixy),
			};
		}
	}
}
