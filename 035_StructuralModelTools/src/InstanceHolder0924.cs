using System.Collections.Generic;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): the load cases of a construction stage.</summary>
	internal static class InstanceHolder0924
	{
		internal static IList<ILoadCase> Invoke(IConstructionStage stage)
		{
			return stage.LoadCases;
		}
	}
}
