using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Mathematics
{
	/// <summary>
	/// An axis of a <see cref="Graph"/>: its ticks, each with its plot coordinate in X and the
	/// value it marks in Y.
	/// </summary>
	public class GraphAxis
	{
		public IList<Point> Points { get; } = new List<Point>();

		/// <summary>
		/// The plot coordinate of the value, interpolated between the ticks that enclose it (so a
		/// logarithmic axis keeps its scale) and carried on from the nearest two outside them; an
		/// axis with fewer than two ticks plots a value at its own coordinate.
		/// </summary>
		public double GetCoordinate(double value)
		{
			var ticks = Points.OrderBy(p => p.Y).ToList();
			if (ticks.Count < 2)
				return value;

			int i = 1;
			while (i < ticks.Count - 1 && ticks[i].Y < value)
				++i;

			Point a = ticks[i - 1];
			Point b = ticks[i];
			if (b.Y == a.Y)
				return a.X;
			return a.X + (value - a.Y) / (b.Y - a.Y) * (b.X - a.X);
		}
	}
}
