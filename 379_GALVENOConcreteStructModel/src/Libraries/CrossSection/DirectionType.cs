namespace GALVENO.Concrete.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// How the direction of a cut through a cross-section is given: along the section's vertical or
	/// horizontal axis, or by its own vector.
	/// </summary>
	public enum DirectionType
	{
		Vertical,
		Horizontal,
		UserDefined,
	}
}
