namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// The corner of its anchor element that an <see cref="AutoPositionFloatingWindow"/> keeps to.
	/// </summary>
	public enum FloatingWindowPositionMode
	{
		TopLeft,
		BottomRight
	}
}
