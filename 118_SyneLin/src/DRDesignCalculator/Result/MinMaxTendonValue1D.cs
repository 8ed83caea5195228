using System;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// An extreme (minimum or maximum) of a 1D result value on a tendon: where on the tendon it
	/// lies, its value, and the FE element, section and step it was read from.
	/// </summary>
	[Serializable]
	public class MinMaxTendonValue1D : MinMaxValue1DBase
	{
		public MinMaxTendonValue1D(ITendon2D tendon, MinMax minmax, double position, double value,
			int femElementId, int sectionIndex, int index)
			: base(tendon, minmax, position, value, femElementId, sectionIndex, index)
		{
		}

		public MinMaxTendonValue1D(MinMaxTendonValue1D obj)
			: base(obj)
		{
		}

		/// <summary>Gets the id of the FE element the extreme was read from.</summary>
		public int Id => FemElementId;

		/// <summary>Gets the index of the step the extreme was read from.</summary>
		public int MinMax => Index;
	}
}
