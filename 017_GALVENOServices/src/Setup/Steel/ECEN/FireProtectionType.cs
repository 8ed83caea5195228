namespace GALVENO.Services.Setup.Steel.ECEN
{
	/// <summary>The fire protection of a member.</summary>
	public enum FireProtectionType
	{
		NO,
		Unprotected,
		Box,
	}
}
