using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Looped bars (links) of a section's shear reinforcement.
	/// </summary>
	public interface IShearLoopedBars
	{
		int Id { get; set; }

		double Diameter { get; set; }

		IMaterial Material { get; set; }

		double InnerDiameterOfMandrel { get; set; }

		/// <summary>The spacings of the bars in the first and the second direction.</summary>
		double BarsDistanceFirstDir { get; set; }

		double BarsDistanceSecondDir { get; set; }

		/// <summary>The number of bars in the first direction.</summary>
		double NumBarsFirstDir { get; }

		double UpperCover { get; set; }

		double LowerCover { get; set; }

		/// <summary>The length of the bars' end edges (their anchorage).</summary>
		double EndEdgeLength { get; set; }

		double FirstBarEdgeDist { get; set; }

		TypeFirstBarEdgeDist TypeFirstBarEdgeDist { get; set; }

		/// <summary>The bars of the layer.</summary>
		IList<IOneLoopedBar> Bars { get; }

		void AddChangeActualSelectedLoopedBarEvent();
	}
}
