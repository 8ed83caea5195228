namespace GALVENO.StructModel.Structure
{
	/// <summary>The stiffeners around an opening in a member's web: none, on both sides of the web or on one.</summary>
	public enum WebOpeningStiffener
	{
		None,
		BothSides,
		SingleSide
	}
}
