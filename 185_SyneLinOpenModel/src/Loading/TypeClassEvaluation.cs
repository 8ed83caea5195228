namespace SyneLin.OpenModel.Loading
{
	public enum TypeClassEvaluation
	{
		Standard,
		OnlyForDisplayingOfResults,
		OnlyForEvaluation,
		LimitAnalysis,
		StressAnalysis
	}
}
