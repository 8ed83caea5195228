namespace CI.Geometry2D
{
	/// <summary>
	/// The characteristics of a plane section: its area, the first moments about the axes of the
	/// coordinate system, the centroid, and the second moments and radii of gyration about the axes
	/// through the centroid, parallel to x and y.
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
		/// The second moment about the centroidal axis parallel to x.
		/// </summary>
		double Ix { get; }

		/// <summary>
		/// The second moment about the centroidal axis parallel to y.
		/// </summary>
		double Iy { get; }

		double Cgx { get; }

		double Cgy { get; }

		double Rgx { get; }

		double Rgy { get; }
	}
}
