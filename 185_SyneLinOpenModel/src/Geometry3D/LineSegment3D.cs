using System.Xml.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
	[OpenModelClass("CI.Geometry3D.LineSegment3D", "CI.Geometry3D.ISegment3D")]
	public class LineSegment3D : Segment3D
	{
		[XmlIgnore] public ReferenceElement BeginNode { get => StartPoint; set => StartPoint = value; }
		[XmlIgnore] public ReferenceElement EndNode { get => EndPoint; set => EndPoint = value; }
	}
}
