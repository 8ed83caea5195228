using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace App.Actions
{
	/// <summary>
	/// The load case at the index given.
	/// </summary>
	internal static class SingletonHolder089
	{
		internal static IStructureLoadCase Invoke(IList<IStructureLoadCase> loadCases, int index) => loadCases[index];
	}
}
