namespace SyneLin.OpenModel.Model
{
	public class RebarSegment3DArc3Pts : RebarSegment3D
	{
		public RebarPoint3D IntermediatePoint { get; set; }
	}
}
