using System.Collections.Generic;
using AnalysisModel;
using GALVENO.StructModel;

namespace GALVENO.Results
{
	/// <summary>
	/// The analysis models of a project and the result managers of their solvers, opened when first
	/// asked for and kept open until the project closes.
	/// </summary>
	public interface IProjectResultManager
	{
		IDictionary<IAnalysisModelDescriptor, IAnalysisModel> OpenAnalysisModels { get; }

		IAnalysisModel GetAnalysisModel(IAnalysisModelDescriptor descriptor);

		void AddAnalysisModel(IAnalysisModelDescriptor descriptor, IAnalysisModel analysisModel);

		ISolverResultManager GetSolverResultManager(IAnalysisModelDescriptor descriptor);

		ISolverResultManager GetFirstSolverResultManager();

		void Close();
	}
}
