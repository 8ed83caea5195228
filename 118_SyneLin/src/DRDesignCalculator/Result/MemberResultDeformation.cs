namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// The deformation of a point of a member read by the point reader (six values an increment,
	/// as a node's deformation).
	/// </summary>
	public class MemberResultDeformation : ResultDeformationNode
	{
		public MemberResultDeformation(int pointId, int index, bool isNode) : base(pointId, index, isNode)
		{
		}
	}
}
