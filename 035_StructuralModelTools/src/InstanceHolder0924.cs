using System.Collections.Generic;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.20): the load cases of a construction stage.</summary>
	internal static class InstanceHolder0924
	{
		internal static IList<ILoadCase> c4b4a9b57e2cf43911d0d352e2916ab93(IConstructionStage stage)
		{
			return stage.LoadCases;
		}
	}
}
