using System;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// An extreme (minimum or maximum) of a 1D result value on a reinforcement bar: where on the
	/// bar it lies, its value, and the FE element, section and step it was read from.
	/// </summary>
	[Serializable]
	public class MinMaxValue1D : MinMaxValue1DBase
	{
		public MinMaxValue1D(IReinforcement2D reinforcement, MinMax minmax, double position, double value,
			int femElementId, int sectionIndex, int index)
			: base(reinforcement, minmax, position, value, femElementId, sectionIndex, index)
		{
		}

		public MinMaxValue1D(MinMaxValue1D obj)
			: base(obj)
		{
		}
	}
}
