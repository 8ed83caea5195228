using System;

namespace Singletons
{
	/// <summary>
	/// One calculation run of several calculation cases: the model builders shared by its ultimate
	/// and its serviceability (SLS) cases. The model provider releases and disposes it when the
	/// run's tasks are prepared.
	/// </summary>
	internal sealed class FemSolverJob : IDisposable
	{
		/// <summary>
		/// Gets or sets the builder of the ultimate cases' models (null when the run has none).
		/// </summary>
		internal AnalysisModelBuilder UltimateModelBuilder { get; set; }

		/// <summary>
		/// Gets or sets the builder of the SLS cases' models (null when the run has none).
		/// </summary>
		internal AnalysisModelBuilder SlsModelBuilder { get; set; }

		/// <summary>
		/// Frees the builders' master models and their project folders.
		/// </summary>
		internal void ReleaseModel()
		{
			UltimateModelBuilder?.ReleaseModel();
			SlsModelBuilder?.ReleaseModel();
		}

		/// <summary>
		/// Disposes the builders; the job holds none afterwards.
		/// </summary>
		public void Dispose()
		{
			UltimateModelBuilder?.Dispose();
			SlsModelBuilder?.Dispose();
			UltimateModelBuilder = null;
			SlsModelBuilder = null;
		}
	}
}
