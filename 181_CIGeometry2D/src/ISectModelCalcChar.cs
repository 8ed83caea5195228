using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The characteristics of a section model about the axes y and z of its coordinate system
	/// (a point's X is y, its Y is z), with the modulus E they were worked out for.
	/// </summary>
	public interface ISectModelCalcChar
	{
		double A { get; }

		/// <summary>
		/// The first moment about the y axis: the integral of z over the area.
		/// </summary>
		double Sy { get; }

		/// <summary>
		/// The first moment about the z axis: the integral of y over the area.
		/// </summary>
		double Sz { get; }

		/// <summary>
		/// The second moment about the y axis: the integral of z squared over the area.
		/// </summary>
		double Iy { get; }

		/// <summary>
		/// The second moment about the z axis: the integral of y squared over the area.
		/// </summary>
		double Iz { get; }

		double Cgy { get; }

		double Cgz { get; }

		double E { get; set; }

		/// <summary>
		/// The characteristics about axes parallel to these, through the point; E is not carried.
		/// </summary>
		ISectModelCalcChar GetMoved(Point origin);
	}
}
