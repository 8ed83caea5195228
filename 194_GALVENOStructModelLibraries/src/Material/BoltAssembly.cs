using System;
using CI.DataModel;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// A bolt assembly of the structural model: the bolt's geometry (SI units: m, m²) and its
	/// grade. The fastener library item (<c>BoltAssemblyItem</c>) writes it from a project's
	/// bolt assembly data and reads it back.
	/// </summary>
	[Serializable]
	public class BoltAssembly : ElementBase, IBoltAssembly
	{
		/// <summary>The bolt's grade (its material).</summary>
		public IMaterial BoltGrade { get; set; }

		/// <summary>The nominal diameter of the shank.</summary>
		public double Diameter { get; set; }

		/// <summary>The diameter of the hole the bolt goes through.</summary>
		public double BoreHole { get; set; }

		public double HeadDiameter { get; set; }

		/// <summary>The head's diameter across the corners.</summary>
		public double DiagonalHeadDiameter { get; set; }

		public double HeadHeight { get; set; }

		public double NutThickness { get; set; }

		public double WasherThickness { get; set; }

		/// <summary>Whether a washer sits under the head.</summary>
		public bool WasherAtHeat { get; set; }

		/// <summary>Whether a washer sits under the nut.</summary>
		public bool WasherAtNut { get; set; }

		/// <summary>The tensile stress area of the thread.</summary>
		public double TensileStressArea { get; set; }

		/// <summary>The gross area of the shank.</summary>
		public double GrossCssArea { get; set; }

		/// <summary>The bolt's grade, as the converters to the MPRL data ask for it.</summary>
		public IMaterial GetBoltGrade()
		{
			return BoltGrade;
		}
	}
}
