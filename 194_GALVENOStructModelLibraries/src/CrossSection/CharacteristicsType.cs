namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Which part of a cross-section a set of section properties belongs to: the gross section, the
	/// section weakened by its ducts, its reinforcement, its tendons or its ducts.
	/// </summary>
	public enum CharacteristicsType
	{
		Css,
		WeakenedCss,
		Reinforcement,
		Tendons,
		Ducts,

		// The names the converter uses for the parts above.
		CrossSection = Css,
		Weaken = WeakenedCss,
		Tendon = Tendons,
		Duct = Ducts,
	}
}
