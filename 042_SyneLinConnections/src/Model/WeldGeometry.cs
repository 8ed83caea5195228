using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The lines of a weld on its two parts and the plate edge it runs along.
	/// </summary>
	public class WeldGeometry : IWeldGeometry
	{
		public IPolyLine3D Line1 { get; set; }

		public IPolyLine3D Line2 { get; set; }

		public ISegment3D RelatedPltEdge { get; set; }
	}
}
