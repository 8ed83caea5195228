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
	}
}
