namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// How the deflection of a member is checked: not at all, by the basic (span to depth) rule, by calculation
	/// (in the frequent combination), or in all cases.
	/// </summary>
	public enum DeflectionCheckType
	{
		NoDeflection,
		Basic,
		Calculation,
		FrequentCombination,
		Enabled,
		AllCases
	}
}
