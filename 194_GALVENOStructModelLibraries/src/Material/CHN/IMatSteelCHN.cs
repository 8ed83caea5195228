namespace GALVENO.StructModel.Libraries.Material.CHN
{
	/// <summary>
	/// Structural steel of the Chinese code (GB 50017).
	/// </summary>
	public interface IMatSteelCHN : IMatSteel
	{
		/// <summary>Gets or sets the yield strength of thick parts.</summary>
		double fy40 { get; set; }

		/// <summary>Gets or sets the ultimate strength of thick parts.</summary>
		double fu40 { get; set; }

		/// <summary>Gets or sets the overstrength factor of the yield strength.</summary>
		double PhiOMFy { get; set; }

		/// <summary>Gets or sets the overstrength factor of the ultimate strength.</summary>
		double PhiOMFu { get; set; }

		/// <summary>Gets or sets the characteristic yield strength.</summary>
		double Fywk { get; set; }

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
