namespace GALVENO.UI.Presentation2D
{
	/// <summary>
	/// Displayed items.
	/// </summary>
	public enum GraphPresentationItems
	{
		/// <summary>
		/// All items.
		/// </summary>
		AllItems,

		/// <summary>
		/// All items, as the graph presenter names them.
		/// </summary>
		All = AllItems,

		/// <summary>
		/// Grid lines.
		/// </summary>
		Grid,

		/// <summary>
		/// Result graph.
		/// </summary>
		Graph
	}

	/// <summary>
	/// Label point type.
	/// </summary>
	public enum LabelPointType
	{
		/// <summary>
		/// Fd point.
		/// </summary>
		PointFd,
		/// <summary>
		/// Fu point.
		/// </summary>
		PointFu
	}
}
