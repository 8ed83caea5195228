namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// Which stress curve a point of a member's stress results belongs to: the extreme (maximum
	/// and minimum, PPINT and MMINT) or one of the four sign combinations (PP, MP, MM, PM); the
	/// stress settings give each its own pen.
	/// </summary>
	public enum PointAttribute
	{
		PP,
		MP,
		MM,
		PM,
		PPINT,
		MMINT,

		// The names the member stress picture uses for the curves above.
		MaxStress = PPINT,
		MinStress = MMINT,
		StressPP = PP,
		StressMP = MP,
		StressMM = MM,
		StressPM = PM,
	}
}
