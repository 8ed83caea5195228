using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Mathematics
{
	/// <summary>
	/// A graph of one or more curves over two axes. An axis point holds its plot coordinate in X
	/// and the value it marks in Y; a curve's points are in plot coordinates.
	/// </summary>
	public class Graph
	{
		public GraphAxis AxisX { get; } = new GraphAxis();

		public GraphAxis AxisY { get; } = new GraphAxis();

		public IList<GraphCurvature> AdditionalCurvatures { get; } = new List<GraphCurvature>();

		/// <summary>
		/// The point of the X axis at the value: its plot coordinate in X, the value in Y.
		/// </summary>
		public Point GetPoint_X_axis(double x)
		{
			return new Point(AxisX.GetCoordinate(x), x);
		}

		/// <summary>
		/// The point of the Y axis at the value: its plot coordinate in X, the value in Y.
		/// </summary>
		public Point GetPoint_Y_axis(double y)
		{
			return new Point(AxisY.GetCoordinate(y), y);
		}
	}
}
