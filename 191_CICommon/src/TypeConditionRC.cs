namespace CI.Common
{
	/// <summary>
	/// What the result classes that a provider gives are for.
	/// </summary>
	public enum TypeConditionRC
	{
		/// <summary>The result classes of the model.</summary>
		RC,

		/// <summary>Result classes being edited.</summary>
		Edit,

		/// <summary>Result classes of a condition.</summary>
		Condition,

		/// <summary>Result classes of the analysis results.</summary>
		AnalysisResults,

		/// <summary>Result classes of the ultimate limit state.</summary>
		ULS,

		/// <summary>Result classes of the serviceability limit state.</summary>
		ServiceabilityLimitState,

		/// <summary>Result classes with no random combination.</summary>
		NoRandom,
	}
}
