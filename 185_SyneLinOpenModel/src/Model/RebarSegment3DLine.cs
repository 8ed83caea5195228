namespace SyneLin.OpenModel.Model
{
	public class RebarSegment3DLine : RebarSegment3D
	{

	}
}
