using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.20): a point load of a list by its index.</summary>
	internal static class Holder54
	{
		internal static ILoadInPoint c4b4a9b57e2cf43911d0d352e2916ab93(List<ILoadInPoint> loads, int index)
		{
			return loads[index];
		}
	}
}
