using System.Collections.Generic;
using GALVENO.Services.CheckResults;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The internal forces integrated from the FEM results.
	/// </summary>
	internal static class SingletonHolder602
	{
		internal static IList<ICheckResult1DKey> Invoke(FemResults femResults) => femResults.IntegratedInternalForces;
	}
}
