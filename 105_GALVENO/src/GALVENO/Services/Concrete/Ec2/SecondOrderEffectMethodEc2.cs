namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>
	/// The method of the second order effects of a column (EN 1992-1-1 5.8.5), under the names
	/// its callers use.
	/// </summary>
	public enum SecondOrderEffectMethodEc2
	{
		/// <summary>The method based on nominal stiffness (5.8.7), of an isolated member.</summary>
		NominalStiffness = 0,
		Isolated = NominalStiffness,
		MethodBasedOnStiffness = NominalStiffness,
		Nominal_stiffness = NominalStiffness,

		/// <summary>The method based on nominal curvature (5.8.8).</summary>
		NominalCurvature = 1,
		MethodBasedOnCurvature = NominalCurvature,
		Nominal_curvature = NominalCurvature,
	}
}
