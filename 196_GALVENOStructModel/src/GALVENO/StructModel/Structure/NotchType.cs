namespace GALVENO.StructModel.Structure
{
	/// <summary>Where a member's notch is cut: at the upper flange, the lower flange or both (INotch.WidthUpper, WidthLower).</summary>
	public enum NotchType
	{
		Upper,
		Lower,
		Both
	}
}
