using GALVENO.StructModel.Libraries.CrossSection;

namespace StructuralModelTools
{
	/// <summary>
	/// A section the XML import made at a position along an arbitrary beam's span, so that the
	/// same position finds it again.
	/// </summary>
	public class GeneratedCssOnArbitraryBeam
	{
		public GeneratedCssOnArbitraryBeam(int arbitraryBeamPhysCS, ICrossSection ideaCutCSID, double length, int generatedCssOnArbitraryBeamID)
		{
			this.ArbitraryBeamPhysCS = arbitraryBeamPhysCS;
			this.IdeaCutCSID = ideaCutCSID;
			this.Length = length;
			this.GeneratedCssOnArbitraryBeamID = generatedCssOnArbitraryBeamID;
		}

		/// <summary>The id of the beam's physical section the span belongs to.</summary>
		public int ArbitraryBeamPhysCS { get; }

		/// <summary>The section the generated one was cut from.</summary>
		public ICrossSection IdeaCutCSID { get; }

		/// <summary>The position, relative to the span (0 to 1).</summary>
		public double Length { get; }

		/// <summary>The position, relative to the span (another name of <see cref="Length"/>).</summary>
		public double RelDist
		{
			get { return this.Length; }
		}

		/// <summary>The id of the section made.</summary>
		public int GeneratedCssOnArbitraryBeamID { get; }

		/// <summary>The index of the span the section lies in.</summary>
		public int InxSpan { get; set; }

		/// <summary>The level (web level) at which the section was made.</summary>
		public int Location { get; set; }
	}
}
