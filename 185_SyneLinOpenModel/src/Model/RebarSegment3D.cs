using System.Xml.Serialization;

namespace SyneLin.OpenModel.Model
{
	[XmlInclude(typeof(RebarSegment3DArc3Pts))]
	[XmlInclude(typeof(RebarSegment3DLine))]
	public abstract class RebarSegment3D
	{
		public RebarPoint3D EndPoint { get; set; }
	}
}
