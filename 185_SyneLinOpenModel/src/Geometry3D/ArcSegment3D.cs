namespace SyneLin.OpenModel.Geometry3D
{
	public class ArcSegment3D : Segment3D
	{
		public ReferenceElement Point { get; set; }
	}
}
