namespace GALVENO.StructModel.Libraries.Material.HKG
{
	/// <summary>
	/// Structural steel of the Hong Kong code.
	/// </summary>
	public interface IMatSteelHKG : IMatSteel
	{
		/// <summary>Gets or sets the yield strength of thick parts.</summary>
		double fy40 { get; set; }

		/// <summary>Gets or sets the ultimate strength of thick parts.</summary>
		double fu40 { get; set; }

		/// <summary>Gets or sets the overstrength factor of the yield strength.</summary>
		double GammaOVfy { get; set; }

		/// <summary>Gets or sets the overstrength factor of the ultimate strength.</summary>
		double GammaOVfu { get; set; }

		/// <summary>Gets or sets the yield strength, as the library names it.</summary>
		double Fy { get; set; }

		/// <summary>Gets or sets the ultimate strength, as the library names it.</summary>
		double Fu { get; set; }
	}
}
