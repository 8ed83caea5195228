namespace GALVENO.StructModel.Loading
{
	/// <summary>How an item of a result class is evaluated: the open model's kinds, and what the item is (load case, combination, combination result) as the result class dialogs sort it.</summary>
	public enum TypeClassEvaluation
	{
		Standard,
		OnlyForDisplayingOfResults,
		OnlyForEvaluation,
		LimitAnalysis,
		StressAnalysis,
		LoadCase,
		Combination,
		Condition,
		SuperpositionOfResults,
		STR_MAX_PRI_STR
	}
}
