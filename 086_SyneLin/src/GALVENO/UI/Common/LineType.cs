namespace GALVENO.UI.Common
{
	/// <summary>
	/// The line type of a <see cref="PenPresentation"/>: a continuous line or one of the dash patterns.
	/// </summary>
	public enum LineType
	{
		Continuous,
		Dashed,
		Dotted,
		DashDot,
		DashDotDot
	}
}
