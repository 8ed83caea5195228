using System.Collections.Generic;
using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One bar at the given coordinates.
	/// </summary>
	public class BarTypePosSingleYZ : IBarTypePos
	{
		public BarTypePosSingleYZ(double y, double z)
		{
			this.Position = new Point(y, z);
		}

		public Point Position { get; set; }

		/// <inheritdoc/>
		public IList<Point> GetBarPositions(int count)
		{
			var points = new List<Point>(count);
			for (int i = 0; i < count; i++)
			{
				points.Add(this.Position);
			}

			return points;
		}
	}
}
