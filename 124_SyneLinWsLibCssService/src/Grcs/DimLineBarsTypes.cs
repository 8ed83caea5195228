namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// Which dimension lines a member's reinforcement drawing gives its bars: none, the lines on the
	/// left side, or the lines to all bars on the section's faces.
	/// </summary>
	public enum DimLineBarsTypes
	{
		NoDraw,
		Left,
		FacesAllBars
	}
}
