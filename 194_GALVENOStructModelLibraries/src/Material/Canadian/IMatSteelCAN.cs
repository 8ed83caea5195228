namespace GALVENO.StructModel.Libraries.Material.Canadian
{
	/// <summary>
	/// Structural steel of the Canadian code (CSA S16).
	/// </summary>
	public interface IMatSteelCAN : IMatSteel
	{
		/// <summary>Gets or sets the yield strength of thick parts.</summary>
		double fy40 { get; set; }

		/// <summary>Gets or sets the ultimate strength of thick parts.</summary>
		double fu40 { get; set; }
	}
}
