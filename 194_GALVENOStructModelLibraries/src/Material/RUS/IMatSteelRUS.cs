namespace GALVENO.StructModel.Libraries.Material.RUS
{
	/// <summary>
	/// Structural steel of the Russian code (SP 16).
	/// </summary>
	public interface IMatSteelRUS : IMatSteel
	{
		/// <summary>Gets or sets the yield strength of thick parts.</summary>
		double fy40 { get; set; }

		/// <summary>Gets or sets the ultimate strength of thick parts.</summary>
		double fu40 { get; set; }

		/// <summary>Gets or sets the material factor.</summary>
		double GammaM { get; set; }

		/// <summary>Gets or sets the material safety factor.</summary>
		double MaterialSafetyFactor { get; set; }

		/// <summary>Gets or sets the overstrength factor of the yield strength.</summary>
		double GammaOVfy { get; set; }

		/// <summary>Gets or sets the overstrength factor of the ultimate strength.</summary>
		double GammaOVfu { get; set; }

		/// <summary>Gets or sets the value W_A of the code table.</summary>
		double W_A { get; set; }

		/// <summary>Gets or sets the value E_A of the code table.</summary>
		double E_A { get; set; }

		/// <summary>Gets or sets the tensile design strength.</summary>
		double F_T { get; set; }

		/// <summary>Gets or sets the compressive design strength.</summary>
		double F_C { get; set; }

		/// <summary>Gets or sets the design strength.</summary>
		double F_Rd { get; set; }
	}
}
