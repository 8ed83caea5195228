namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// a node's reaction, under the name the node reader (<see cref="ResultNodeReader"/>) creates it by:
	/// the same result as <see cref="ResultReactionNode"/>.
	/// </summary>
	public class ResultNodeReaction : ResultReactionNode
	{
		public ResultNodeReaction(int nodeId, int index, bool isNode) : base(nodeId, index, isNode)
		{
		}
	}
}
