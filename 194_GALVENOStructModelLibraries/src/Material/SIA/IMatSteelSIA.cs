namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Structural steel of the Swiss code (SIA 263).
	/// </summary>
	public interface IMatSteelSIA : IMatSteel
	{
		/// <summary>Gets or sets the yield strength of thick parts.</summary>
		double fy40 { get; set; }

		/// <summary>Gets or sets the ultimate strength of thick parts.</summary>
		double fu40 { get; set; }

		/// <summary>Gets or sets the yield strength, as the library names it.</summary>
		double Fy { get; set; }

		/// <summary>Gets or sets the ultimate strength, as the library names it.</summary>
		double Fu { get; set; }

		/// <summary>Gets or sets the elastic modulus, as the library names it.</summary>
		double Egm { get; set; }
	}
}
