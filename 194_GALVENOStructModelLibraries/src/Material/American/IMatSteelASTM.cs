namespace GALVENO.StructModel.Libraries.Material.American
{
	/// <summary>
	/// Structural steel of an ASTM grade (AISC 360): the expected yield and tensile strength ratios Ry and Rt,
	/// and the overstrength factor that the user may enter in place of the grade's.
	/// </summary>
	public interface IMatSteelASTM : IMatSteel
	{
		/// <summary>Ratio of the expected to the specified minimum tensile strength.</summary>
		double Rt { get; set; }

		/// <summary>Ratio of the expected to the specified minimum yield stress.</summary>
		double Ry { get; set; }

		/// <summary>The overstrength factor entered by the user; below 1.0 it is not applied.</summary>
		double AppliedOverstrengthFactorFromUi { get; set; }
	}
}
