using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace App.Actions
{
	/// <summary>
	/// Handed the load cases whose first item could not be read.
	/// </summary>
	internal static class InstanceHolder083
	{
		// What it stands for is in no file.
		internal static void Invoke(IList<IStructureLoadCase> loadCases)
		{
		}
	}
}
