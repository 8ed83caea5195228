using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry2D
{
	public class TemperatureCurve2D
	{
		public string Name { get; set; }
		public List<Point2D> Boundary { get; set; } = new List<Point2D>();
		public double Temperature { get; set; }
		public List<Point2D> Points { get; set; } = new List<Point2D>();
	}
}
