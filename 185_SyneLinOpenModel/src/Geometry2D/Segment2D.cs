using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry2D
{
	[XmlInclude(typeof(ArcSegment2D))]
	[XmlInclude(typeof(LineSegment2D))]
	public abstract class Segment2D
	{
		public Point2D EndPoint { get; set; }
	}
}
