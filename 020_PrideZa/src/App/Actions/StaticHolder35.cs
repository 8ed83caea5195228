using GALVENO.Results;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The solver's result manager of the FEM results.
	/// </summary>
	internal static class StaticHolder35
	{
		internal static ISolverResultManager Invoke(FemResults femResults) => femResults.SolverManager;
	}
}
