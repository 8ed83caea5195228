using GALVENO.Results;

namespace GALVENO.StructModel
{
	/// <summary>
	/// Describes one analysis model of the structure: which solver solved it, where its files are kept
	/// (relative to the project) and whether its analysis is done.
	/// </summary>
	public interface IAnalysisModelDescriptor
	{
		SolverType AnalysisSolverType { get; set; }

		/// <summary>The kind of analysis the model is made for.</summary>
		AnalysisType AnalysisType { get; set; }

		string RelativePath { get; set; }

		bool AnalysisDone { get; set; }

		/// <summary>Takes the solver, kind, folder and state of another descriptor.</summary>
		void CopyProperties(IAnalysisModelDescriptor source);
	}
}
