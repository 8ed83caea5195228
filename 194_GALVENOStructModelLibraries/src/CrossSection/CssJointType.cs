namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>The surface of a joint between concrete cast at different times (EN 1992-1-1, 6.2.5).</summary>
	public enum CssJointType
	{
		VerySmooth,
		Smooth,
		Rough,
		Indented,
		User
	}
}
