using AnalysisModel;
using GALVENO.StructModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// A finite-element solver of a service: builds the analysis model of the service's structure
	/// and runs the solver on it. A container that has one registered hides the service's Save.
	/// </summary>
	public interface IFESolver
	{
		/// <summary>
		/// Builds the analysis model in workingDir/relativePath and returns its descriptor.
		/// </summary>
		IAnalysisModelDescriptor GenerateAnalysisModel(IServiceInputParam serviceInputParam, string workingDir, string relativePath, out IAnalysisModel analysisModel);

		/// <summary>
		/// Runs the solver on the model of the descriptor; false when no results came back.
		/// </summary>
		bool RunFESolver(string workingDir, IServiceInputParam serviceInputParam, IAnalysisModelDescriptor descriptor, out object result);
	}
}
