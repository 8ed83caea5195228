namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Structural steel of EN 1993-1-1: fy and fu hold for parts up to 40 mm thick, fy40 and fu40
	/// for parts from 40 to 80 mm (Table 3.1).
	/// </summary>
	public interface IMatSteelECEN : IMatSteel
	{
		double fy40 { get; set; }

		double fu40 { get; set; }

		/// <summary>The overstrength ratio of the steel; below 1.0 it is not applied.</summary>
		double Over_Rt { get; set; }
	}
}
