namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// One mesh element: the 0-based indices of its three (triangle) or four (quad) nodes.
	/// </summary>
	public class FemElement
	{
		public FemElement()
		{
		}

		public FemElement(params int[] nodes)
		{
			Nodes = nodes;
		}

		public int[] Nodes { get; set; }
	}
}
