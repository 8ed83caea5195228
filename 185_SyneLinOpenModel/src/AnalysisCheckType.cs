namespace SyneLin.OpenModel
{
	public enum AnalysisCheckType
	{
		Standard,
		Redesign,
		Fatigue,
		Plasticity,
		CD
	}
}
