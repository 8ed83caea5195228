using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): whether a load case is among a stage's load cases.</summary>
	internal static class Sentinel20
	{
		internal static bool Invoke(IList<ILoadCase> loadCases, ILoadCase loadCase)
		{
			return loadCases.Contains(loadCase);
		}
	}
}
