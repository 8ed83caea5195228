namespace GALVENO.StructModel.Libraries.Material.Canadian
{
	/// <summary>
	/// Structural steel of CSA S16: its overstrength ratio.
	/// </summary>
	public interface IMatSteelCAN : IMatSteel
	{
		/// <summary>The overstrength ratio of the steel; below 1.0 it is not applied.</summary>
		double Over_Rt { get; set; }
	}
}
