using System.Collections.Generic;
using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// A polygon that reads the caller's list of vertices as it stands, without a copy.
	/// </summary>
	public class BoxListPoint : PolygonReader
	{
		public BoxListPoint(List<Point> points)
			: base((IList<Point>)points ?? new List<Point>())
		{
		}
	}
}
