namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The EC2 detailing rules a section is checked for, as flags (the transverse rules of a slab
	/// go with their longitudinal ones).
	/// </summary>
	[System.Flags]
	public enum RebarDetailingType
	{
		None = 0,
		MinLongReinfPercentage = 1 << 0,
		MaxLongReinfPercentage = 1 << 1,
		MinLongReinfDistance = 1 << 2,
		MaxLongReinfDistance = 1 << 3,
		MinLongReinfDiameter = 1 << 4,
		MinLongReinfNumber = 1 << 5,
		MinShearReinfPercentage = 1 << 6,
		MaxShearReinfPercentage = 1 << 7,
		MaxShearReinfDistance = 1 << 8,
		MaxShearReinfTransDistance = 1 << 9,
		MinShearReinfDiameter = 1 << 10,
		MinShearReinfMandrelDiameter = 1 << 11,
		MinTendonDistance = 1 << 12,
		MinDuctDistance = 1 << 13,
		MaxBentUpReinfDist = 1 << 14,
		MaxSpacingOfTorsionStirrups = 1 << 15,
	}
}
