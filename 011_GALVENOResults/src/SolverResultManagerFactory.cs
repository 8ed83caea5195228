using GALVENO.Services.Common;
using GALVENO.StructModel;

namespace GALVENO.Results
{
	/// <summary>
	/// Makes the result manager of an analysis model's solver for a project; its results locations
	/// are registered by the solver's readers when they run on the project.
	/// </summary>
	public class SolverResultManagerFactory
	{
		public SolverResultManagerFactory(IServiceInputParam serviceInputParam)
		{
			this.ServiceInputParam = serviceInputParam;
		}

		/// <summary>Gets the project the result managers are made for.</summary>
		public IServiceInputParam ServiceInputParam { get; }

		/// <summary>A new, empty result manager for the descriptor's model; null for no descriptor.</summary>
		public ISolverResultManager Create(IAnalysisModelDescriptor descriptor)
		{
			return descriptor == null ? null : new SolverResultManager();
		}
	}
}
