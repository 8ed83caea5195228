namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// How the walls are drawn.
	/// </summary>
	public enum WallPresentType
	{
		/// <summary>Filled, each distinct.</summary>
		AsDistint,

		/// <summary>As a wire frame.</summary>
		AsWiredFrame,

		/// <summary>By their axes.</summary>
		Axis,

		/// <summary>By a black contour (picture gallery, wire frame).</summary>
		wptDRContourBlack,

		/// <summary>With no transparency (picture gallery).</summary>
		wptDRTranspNone,
	}
}
