namespace SyneLin.OpenModel.Geometry3D
{
	[OpenModelClass("CI.Geometry3D.ArcSegment3D", "CI.Geometry3D.ISegment3D")]
	public class ArcSegment3D : Segment3D
	{
		[OpenModelProperty("IntermedPoint")]
		public ReferenceElement Point { get; set; }
	}
}
