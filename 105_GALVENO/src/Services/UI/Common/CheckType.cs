namespace GALVENO.Services.UI.Common
{
	/// <summary>
	/// The kinds of check a code value is used by, as the code values' check type filter offers
	/// them. Bit flags with the values of the presenters' CheckTypes (the SIA filter gives the
	/// same keys as ints); All holds every bit.
	/// </summary>
	[System.Flags]
	public enum CheckType
	{
		Response = 2,
		Capacity = 4,
		Shear = 8,
		Torsion = 16,
		CrackWidth = 64,
		StressLimitation = 128,
		Stiffness = 256,
		Detailing = 512,
		Deflection = 16384,
		Fatigue = 32768,
		All = 65535,
	}
}
