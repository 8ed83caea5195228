namespace CI.Geometry2D
{
	/// <summary>
	/// The characteristics of a plane section: its area, the first and second moments and the radii
	/// of gyration about the axes of the coordinate system, and the centroid.
	/// </summary>
	public interface ICssCharacteristics
	{
		double A { get; }

		/// <summary>
		/// The first moment about the x axis: the integral of y over the area.
		/// </summary>
		double Sx { get; }

		/// <summary>
		/// The first moment about the y axis: the integral of x over the area.
		/// </summary>
		double Sy { get; }

		/// <summary>
		/// The second moment about the x axis: the integral of y squared over the area.
		/// </summary>
		double Ix { get; }

		/// <summary>
		/// The second moment about the y axis: the integral of x squared over the area.
		/// </summary>
		double Iy { get; }

		double Cgx { get; }

		double Cgy { get; }

		double Rgx { get; }

		double Rgy { get; }
	}
}
