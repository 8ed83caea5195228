using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// The min/max values of the tendons of a result (<see cref="DRDResult.MinMaxTendonValuesElement1D"/>
	/// keeps them per result step); merges the values of several result steps.
	/// </summary>
	[Serializable]
	class ResultMinMaxTendonValuesElement1D
	{
		/// <summary>
		/// Merges the tendons' min/max values of several result steps into one maximum and one
		/// minimum, as <see cref="ResultMinMaxValuesElement1D"/> merges the bars' values.
		/// </summary>
		public static IEnumerable<MinMaxTendonValue1D> MergeMinMax(IList<IEnumerable<MinMaxTendonValue1D>> lists)
		{
			return ResultMinMaxValuesElement1D.MergeMinMax(lists, v => new MinMaxTendonValue1D(v));
		}
	}
}
