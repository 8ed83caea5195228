using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace App.Actions
{
	/// <summary>
	/// The number of the load cases.
	/// </summary>
	internal static class InstanceHolder056
	{
		internal static int Invoke(IList<IStructureLoadCase> loadCases) => loadCases.Count;
	}
}
