namespace SyneLin.OpenModel.Geometry2D
{
	public class LineSegment2D : Segment2D
	{

	}
}
