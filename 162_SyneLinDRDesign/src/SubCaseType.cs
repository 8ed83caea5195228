namespace SyneLin.DRDesign
{
	/// <summary>
	/// The kind of a sub-case of a DRD calculation: the limit state and load part a result or an
	/// increment belongs to.
	/// </summary>
	public enum SubCaseType
	{
		None,
		NONE,
		Undef,
		Normal,
		Full,
		Combination,
		LoadCombination,
		Extreme,
		ExtemeElement,
		Max,
		Mid,
		Min,
		SMaximal,
		SMinimal,
		Limit,
		Failure,
		Exceeds_Serviceability,
		Exceeds_Serviceability_ULS,
		ULS,
		SLS,
		SLS_SHORT,
		SLS_FREQUENT,
		SLS_PERMANENT,
		PLS,
		LongTerm,
		Permanent,
		Variable,
		Live,
		Prestress,
		Prestressing,
		Tendon,
		Other,
		G,
		P,
		GV_Chain,
		Part1,
		Part1st,
		Part2nd,
		SCC_Perm_0,
		SCC_Var_0,
		SCC_Prest_0,
		Loading,
		ConstantLoad,
		MonotonicLoad,
		Pushover,
		Nonlinear,
		NON_LINEAR,
		NonlinearConstructPhase,
		LinearBuckling
	}
}
