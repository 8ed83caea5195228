namespace CI.GraphicModel
{
	/// <summary>
	/// Which working plane (horizon) is shown and snapped to: the global one, or the local one of the
	/// active grid.
	/// </summary>
	public enum HorizonVisibility
	{
		Global,
		Local,
	}
}
