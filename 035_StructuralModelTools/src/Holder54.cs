using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): a point load of a list by its index.</summary>
	internal static class Holder54
	{
		internal static ILoadInPoint Invoke(List<ILoadInPoint> loads, int index)
		{
			return loads[index];
		}
	}
}
