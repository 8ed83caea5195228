using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry2D
{
	public class PolyLine2D
	{
		public Point2D StartPoint { get; set; }
		public List<Segment2D> Segments { get; set; } = new List<Segment2D>();
	}
}
