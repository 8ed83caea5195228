using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// An oval centred on the origin: straight top and bottom edges Width long, joined at each end
	/// by a half circle of the Height. The outline starts at the top edge's left end and runs
	/// along the top edge first.
	/// </summary>
	public class ShapeOval : Rectangle2D
	{
		public ShapeOval(bool build)
			: this(0.6, 0.3, build)
		{
		}

		public ShapeOval(double width, double height, bool build)
			: base(width, height, build)
		{
		}

		/// <summary>Builds the oval's outline: a straight middle Width long, ended by two half circles of diameter Height.</summary>
		public override void UpdateGeometry()
		{
			double x = Width / 2, r = Height / 2;
			var outline = new PolyLine2D { StartPoint = new Point(-x, r) };
			outline.Segments.Add(new LineSegment2D(new Point(x, r)));
			outline.Segments.Add(new CircularArcSegment2D(new Point(x, -r), new Point(x + r, 0)));
			outline.Segments.Add(new LineSegment2D(new Point(-x, -r)));
			outline.Segments.Add(new CircularArcSegment2D(new Point(-x, r), new Point(-x - r, 0)));
			Outline = outline;
		}
	}
}
