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
		/// Grid lines.
		/// </summary>
		Grid,

		/// <summary>
		/// Result graph.
		/// </summary>
		Graph,

		/// <summary>
		/// All items: another name of <see cref="AllItems"/>.
		/// </summary>
		All = AllItems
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
