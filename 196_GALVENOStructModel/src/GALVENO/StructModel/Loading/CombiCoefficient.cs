using System;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// One rule of a combination: a load case and its coefficient.
	/// </summary>
	[Serializable]
	public class CombiCoefficient
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CombiCoefficient"/> class.
		/// </summary>
		/// <param name="lcCoeff">The coefficient of the load case.</param>
		/// <param name="index">The index of the load case among the cases combined.</param>
		/// <param name="lc">The load case.</param>
		public CombiCoefficient(float lcCoeff, int index, ILoadCase lc)
		{
			this.LcCoeff = lcCoeff;
			this.Index = index;
			this.Lc = lc;
		}

		/// <summary>Gets or sets the coefficient of the load case.</summary>
		public float LcCoeff { get; set; }

		/// <summary>Gets the index of the load case among the cases combined.</summary>
		public int Index { get; }

		/// <summary>Gets the load case.</summary>
		public ILoadCase Lc { get; }
	}
}
