using System.Collections.Generic;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The load cases of the loading.
	/// </summary>
	internal static class InstanceHolder085
	{
		internal static IList<IStructureLoadCase> Invoke(ISubStructureLoading loading) => loading.LoadCases;
	}
}
