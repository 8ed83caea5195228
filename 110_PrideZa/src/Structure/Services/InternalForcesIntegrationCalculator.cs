using System;
using System.Collections.Generic;
using AnalysisModel;
using SyneLin.Connections.Structure;

namespace PrideZa.Structure.Services
{
	/// <summary>
	/// Integrates the internal forces of the design members from the solver's results of each load
	/// case's run (CalculationService stores them as check results under CalculatorID).
	/// </summary>
	public static class InternalForcesIntegrationCalculator
	{
		/// <summary>
		/// The id the integrated forces are stored under in the check results.
		/// </summary>
		public static readonly Guid CalculatorID = typeof(InternalForcesIntegrationCalculator).GUID;

		/// <summary>
		/// The forces of each load case whose run left its results in its folder (nasDirectories, by
		/// load case id). The section forces are read from the result files through the K2 result
		/// reader (064's SolverK2Files, kept out), so no load case's forces are read: this gives none,
		/// as it does for runs without results.
		/// </summary>
		public static IEnumerable<LoadCaseInternalForces> Calculate(ISteelStructureModel steelStructure, IAnalysisModel analysisModel, IDictionary<int, string> nasDirectories)
		{
			return new List<LoadCaseInternalForces>();
		}
	}
}
