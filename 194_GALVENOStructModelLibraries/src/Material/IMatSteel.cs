namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Structural steel: yield and ultimate strength, which a code may reduce for thick parts.
	/// </summary>
	public interface IMatSteel : IMaterial
	{
		/// <summary>Yield strength of the thinnest parts.</summary>
		double fy { get; set; }

		/// <summary>Ultimate strength of the thinnest parts.</summary>
		double fu { get; set; }

		/// <summary>The user-defined stress-strain diagram.</summary>
		MaterialStressStrainCurve StressStrainCurve { get; set; }

		/// <summary>Yield strength of a part of the given thickness.</summary>
		double GetFy(double thickness = 0.0);

		/// <summary>Ultimate strength of a part of the given thickness.</summary>
		double GetFu(double thickness = 0.0);
	}
}
