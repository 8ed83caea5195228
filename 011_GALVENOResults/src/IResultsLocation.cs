using GALVENO.StructModel;

namespace GALVENO.Results
{
	/// <summary>
	/// Where a solver keeps its results of one or more kinds, relative to the project, and how they
	/// are cleared and read.
	/// </summary>
	public interface IResultsLocation
	{
		string RelativeResultLocation { get; }

		/// <summary>
		/// The solver whose results these are.
		/// </summary>
		SolverType SolverType { get; }

		/// <summary>
		/// The descriptor of the analysis model the results belong to.
		/// </summary>
		IAnalysisModelDescriptor AnalysisModelDescriptorData { get; set; }

		/// <summary>
		/// The reader of the results.
		/// </summary>
		IGeneralResultsReader Reader { get; }

		void DeleteResults(string projectLocation);

		/// <summary>
		/// Signals that the structure changed, so that results which depend on it can be dropped.
		/// </summary>
		void OnStructureChanged();
	}
}
