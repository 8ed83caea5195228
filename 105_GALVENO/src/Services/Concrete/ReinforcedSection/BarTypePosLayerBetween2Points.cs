using System.Collections.Generic;
using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Bars spread evenly on the line between two points, the first and the last bar on the points.
	/// </summary>
	public class BarTypePosLayerBetween2Points : IBarTypePos
	{
		public BarTypePosLayerBetween2Points(Point beginPoint, Point endPoint)
		{
			this.BeginPoint = beginPoint;
			this.EndPoint = endPoint;
		}

		public Point BeginPoint { get; set; }

		public Point EndPoint { get; set; }

		/// <summary>Gets the first point (the name the editors read).</summary>
		public Point BegPoint => this.BeginPoint;

		public void SetBeginPoint(Point point)
		{
			this.BeginPoint = point;
		}

		public void SetEndPoint(Point point)
		{
			this.EndPoint = point;
		}

		/// <inheritdoc/>
		public IList<Point> GetBarPositions(int count)
		{
			var points = new List<Point>(count);
			for (int i = 0; i < count; i++)
			{
				double t = count == 1 ? 0.0 : (double)i / (count - 1);
				points.Add(this.BeginPoint + (this.EndPoint - this.BeginPoint) * t);
			}

			return points;
		}
	}
}
