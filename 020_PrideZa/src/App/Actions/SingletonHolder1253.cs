using System.Collections.Generic;
using GALVENO.Services.CheckResults;

namespace App.Actions
{
	/// <summary>
	/// Empties the integrated internal forces.
	/// </summary>
	internal static class SingletonHolder1253
	{
		internal static void Invoke(IList<ICheckResult1DKey> internalForces) => internalForces.Clear();
	}
}
