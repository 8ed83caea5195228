using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Mathematics
{
	/// <summary>
	/// A graph of one or more curves given by their points; its axes cross at the smallest
	/// values of its points.
	/// </summary>
	public class Graph
	{
		public IList<IList<Point>> Curves { get; } = new List<IList<Point>>();

		/// <summary>
		/// The point of the X axis at the value.
		/// </summary>
		public Point GetPoint_X_axis(double x)
		{
			return new Point(x, AllPoints().Select(p => p.Y).DefaultIfEmpty(0.0).Min());
		}

		/// <summary>
		/// The point of the Y axis at the value.
		/// </summary>
		public Point GetPoint_Y_axis(double y)
		{
			return new Point(AllPoints().Select(p => p.X).DefaultIfEmpty(0.0).Min(), y);
		}

		private IEnumerable<Point> AllPoints()
		{
			return Curves.SelectMany(c => c);
		}
	}
}
