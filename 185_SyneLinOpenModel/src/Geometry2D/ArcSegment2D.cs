namespace SyneLin.OpenModel.Geometry2D
{
	public class ArcSegment2D : Segment2D
	{
		public Point2D Point { get; set; }
	}
}
