using System.Collections.Generic;
using System.Collections.ObjectModel;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// All the 1D result values of a tendon at the place of one of its extremes.
	/// </summary>
	public class Element1DTendonValues
	{
		private readonly IDictionary<Element1DValue, double> values;

		private readonly MinMaxTendonValue1D minMaxValue;

		public MinMaxTendonValue1D MinMaxValue => minMaxValue;

		public IReadOnlyDictionary<Element1DValue, double> Values => new ReadOnlyDictionary<Element1DValue, double>(values);

		public Element1DTendonValues(MinMaxTendonValue1D minMaxValue, IDictionary<Element1DValue, double> values)
		{
			this.minMaxValue = minMaxValue;
			this.values = values;
		}
	}
}
