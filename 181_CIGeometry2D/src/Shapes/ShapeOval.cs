using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// An oval centred on the origin: straight top and bottom edges Width long, joined at each end
	/// by a half circle of the Height. The outline starts at the top edge's left end and runs
	/// along the top edge first.
	/// </summary>
	public class ShapeOval : Region2D
	{
		public ShapeOval(double width, double height, bool build)
		{
			Width = width;
			Height = height;
			if (build)
			{
				double x = width / 2, r = height / 2;
				var outline = new PolyLine2D { StartPoint = new Point(-x, r) };
				outline.Segments.Add(new LineSegment2D(new Point(x, r)));
				outline.Segments.Add(new CircularArcSegment2D(new Point(x, -r), new Point(x + r, 0)));
				outline.Segments.Add(new LineSegment2D(new Point(-x, -r)));
				outline.Segments.Add(new CircularArcSegment2D(new Point(-x, r), new Point(-x - r, 0)));
				Outline = outline;
			}
		}

		public double Width { get; }

		public double Height { get; }
	}
}
