using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A control point of a Ferguson (cubic Hermite) curve: the point the curve passes through and
	/// the tangent vector it has there. NextDirection is the direction taken on to the next span;
	/// NaN where the point has none.
	/// </summary>
	public class FergusonControlPoint
	{
		public Point P { get; set; }

		public Vector V { get; set; }

		public double NextDirection { get; set; } = double.NaN;
	}
}
