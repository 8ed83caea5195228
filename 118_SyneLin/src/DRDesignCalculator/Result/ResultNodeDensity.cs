namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// a node's density, under the name the node reader (<see cref="ResultNodeReader"/>) creates it by:
	/// the same result as <see cref="ResultDensityNode"/>.
	/// </summary>
	public class ResultNodeDensity : ResultDensityNode
	{
		public ResultNodeDensity(int nodeId, int index, bool isNode) : base(nodeId, index, isNode)
		{
		}
	}
}
