namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The side of a cut line (looking along its direction) whose part of the section is taken.
	/// </summary>
	public enum IntegrationSide
	{
		Right,
		Left,
	}
}
