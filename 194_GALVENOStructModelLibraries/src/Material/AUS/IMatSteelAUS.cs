namespace GALVENO.StructModel.Libraries.Material.AUS
{
	/// <summary>
	/// Structural steel of AS 4100: the overstrength factor that the user may enter.
	/// </summary>
	public interface IMatSteelAUS : IMatSteel
	{
		/// <summary>The overstrength factor entered by the user; below 1.0 it is not applied.</summary>
		double AppliedOverstrengthFactorFromUi { get; set; }
	}
}
