using System.Collections.Generic;
using System.Windows;

namespace CI.Mathematics
{
	/// <summary>
	/// One curve of a <see cref="Graph"/>, its points in plot coordinates.
	/// </summary>
	public class GraphCurvature
	{
		public IList<Point> Curve { get; } = new List<Point>();
	}
}
