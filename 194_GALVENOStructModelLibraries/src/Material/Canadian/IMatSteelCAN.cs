namespace GALVENO.StructModel.Libraries.Material.Canadian
{
	/// <summary>
	/// Structural steel of CSA S16: its overstrength ratio and the strengths of thick parts.
	/// </summary>
	public interface IMatSteelCAN : IMatSteel
	{
		/// <summary>The overstrength ratio of the steel; below 1.0 it is not applied.</summary>
		double Over_Rt { get; set; }

		/// <summary>Gets or sets the yield strength of thick parts.</summary>
		double fy40 { get; set; }

		/// <summary>Gets or sets the ultimate strength of thick parts.</summary>
		double fu40 { get; set; }
	}
}
