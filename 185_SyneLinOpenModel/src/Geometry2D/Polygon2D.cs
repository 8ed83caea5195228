using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry2D
{
	public class Polygon2D
	{
		public List<Point2D> Points { get; set; } = new List<Point2D>();
	}
}
