namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// Which dimension lines a scene draws; the editor's own kinds follow None, shifted by one.
	/// </summary>
	public enum DimensionLinesType
	{
		/// <summary>No dimension lines.</summary>
		None,
	}
}
