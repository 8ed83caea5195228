using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// A polygon read from its own copy of a list of vertices.
	/// </summary>
	public class PolygonReader : IPolygonReader
	{
		private readonly IList<Point> points;

		public PolygonReader(IEnumerable<Point> points)
			: this((points ?? Enumerable.Empty<Point>()).ToList())
		{
		}

		/// <summary>
		/// Reads the list as it stands, without a copy.
		/// </summary>
		protected PolygonReader(IList<Point> points)
		{
			this.points = points;
		}

		public int Count => this.points.Count;

		public Point GetPointByIndex(int index) => this.points[index];
	}
}
