namespace GALVENO.Services.Setup
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum TypeOfNoResistanceOfConcreteInTension1D
	{
		VestigialResistance,
		InSectionCheck,
	}
}
