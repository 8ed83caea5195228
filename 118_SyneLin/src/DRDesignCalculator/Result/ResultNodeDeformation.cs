namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// a node's deformation, under the name the node reader (<see cref="ResultNodeReader"/>) creates it by:
	/// the same result as <see cref="ResultDeformationNode"/>.
	/// </summary>
	public class ResultNodeDeformation : ResultDeformationNode
	{
		public ResultNodeDeformation(int nodeId, int index, bool isNode) : base(nodeId, index, isNode)
		{
		}
	}
}
