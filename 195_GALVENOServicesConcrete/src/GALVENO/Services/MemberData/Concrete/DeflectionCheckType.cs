namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// How the deflection of a beam is checked, as a member's calculation setup holds it
	/// (<see cref="MemberDataCalculationSetup.SLSBeamDeflectionCheck"/>): not at all, by the basic
	/// limits, by calculation, in the frequent combination, switched on by the tendon designer, at the first yield of the
	/// reinforcement bars, or as an average in a range.
	/// </summary>
	public enum DeflectionCheckType
	{
		NoDeflection,
		Basic,
		Calculation,
		FrequentCombination,
		Enabled,
		AllCases,
		First_Yield_Of_Reinf_Bars,
		AverageInRange
	}
}
