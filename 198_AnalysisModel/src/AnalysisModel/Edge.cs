namespace AnalysisModel
{
	/// <summary>
	/// An edge of a plate's mesh between two nodes (a weld line's piece), with the (one-based) indexes
	/// of the edges that its end nodes are tied to where plates meet (0: none).
	/// </summary>
	public class Edge
	{
		/// <summary>The id of the edge's start node.</summary>
		public int StartNode { get; set; }

		/// <summary>The id of the edge's end node.</summary>
		public int EndNode { get; set; }

		/// <summary>The id of the shell (plate) that the edge lies on.</summary>
		public int Shell { get; set; }

		public int SubordinateStart { get; set; }

		public int SubordinateEnd { get; set; }
	}
}
