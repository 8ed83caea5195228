using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
	[XmlInclude(typeof(ArcSegment3D))]
	[XmlInclude(typeof(LineSegment3D))]
	public abstract class Segment3D : OpenElementId
	{
		public ReferenceElement StartPoint { get; set; }
		public ReferenceElement EndPoint { get; set; }
		public CoordSystem LocalCoordinateSystem { get; set; }
	}
}
