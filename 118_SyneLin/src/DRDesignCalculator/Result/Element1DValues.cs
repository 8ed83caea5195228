using System.Collections.Generic;
using System.Collections.ObjectModel;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// All the 1D result values of a reinforcement bar at the place of one of its extremes.
	/// </summary>
	public class Element1DValues
	{
		private readonly IDictionary<Element1DValue, double> values;

		private readonly MinMaxValue1D minMaxValue;

		public MinMaxValue1D MinMaxValue => minMaxValue;

		public IReadOnlyDictionary<Element1DValue, double> Values => new ReadOnlyDictionary<Element1DValue, double>(values);

		public Element1DValues(MinMaxValue1D minMaxValue, IDictionary<Element1DValue, double> values)
		{
			this.minMaxValue = minMaxValue;
			this.values = values;
		}
	}
}
