namespace PrideZa.Structure
{
	/// <summary>
	/// The analysis whose results a drawing shows, and the model it was run on. A value: a setup
	/// copied from another keeps its own.
	/// </summary>
	public struct SetupAnalysisType
	{
		public AnalysisModel.SolverAnalysisType AnalysisType { get; set; }

		public StructureModelType ModelType { get; set; }

		/// <summary>The analysis (020's calculation creator sets it on a new setup after a run).</summary>
		public void SetSolverAnalysisType(AnalysisModel.SolverAnalysisType analysisType) => AnalysisType = analysisType;

		/// <summary>The model the analysis was run on.</summary>
		public void SetRequiredModel(StructureModelType modelType) => ModelType = modelType;
	}
}
