using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// The analysis (finite element) model: nodes, elements, supports and load cases, and the status of its solution.
	/// </summary>
	public interface IAnalysisModel : IDisposable
	{
		IList<IPoint3D> Nodes { get; }

		IList<IFemElement1D> Elements1D { get; }

		IList<IFemElement2D> Elements2D { get; }

		List<ISinglePointConstraint> Boundaries { get; }

		IList<ISolverLoadCase> LoadCases { get; }

		AnalysisModelSettings Settings { get; }

		/// <summary>
		/// The setup that the model is meshed and solved with.
		/// </summary>
		IMeshSetup MeshSetupData { get; }

		ISolverStatus SolverStatus { get; set; }

		/// <summary>
		/// The folder the solver writes the model's results in, ending with a separator; null for a model held in memory only.
		/// </summary>
		string ResultsPath { get; }

		IList<IPoint3D> GetNodes();

		IList<ISolverLoadCase> GetSolverLoadCases();

		/// <summary>Stores the model's changes in its folder.</summary>
		void Commit();
	}
}
