using System;

namespace CI.Common.Tools
{
	/// <summary>
	/// Comparisons for sorting lists.
	/// </summary>
	public static class ComparisonHelper
	{
		/// <summary>Orders (id, value) pairs by their value, the smallest first.</summary>
		public static int TupleItem2Comparison(Tuple<int, double> x, Tuple<int, double> y)
		{
			return x.Item2.CompareTo(y.Item2);
		}
	}
}
