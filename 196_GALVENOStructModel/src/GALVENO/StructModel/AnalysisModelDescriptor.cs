using GALVENO.Results;

namespace GALVENO.StructModel
{
	/// <summary>
	/// Describes one analysis model of the structure: its solver, its folder relative to the
	/// project's analysis model folder, and whether its analysis is done.
	/// </summary>
	public class AnalysisModelDescriptor : IAnalysisModelDescriptor
	{
		public SolverType AnalysisSolverType { get; set; }

		public AnalysisType AnalysisType { get; set; }

		public string RelativePath { get; set; }

		public bool AnalysisDone { get; set; }

		public void CopyProperties(IAnalysisModelDescriptor source)
		{
			AnalysisSolverType = source.AnalysisSolverType;
			AnalysisType = source.AnalysisType;
			RelativePath = source.RelativePath;
			AnalysisDone = source.AnalysisDone;
		}
	}
}
