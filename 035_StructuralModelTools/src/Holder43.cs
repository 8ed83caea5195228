using System;
using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): the end of a range of point loads.</summary>
	internal static class Holder43
	{
		internal static double Invoke(Tuple<double, double, IList<ILoadInPoint>> range)
		{
			return range.Item2;
		}
	}
}
