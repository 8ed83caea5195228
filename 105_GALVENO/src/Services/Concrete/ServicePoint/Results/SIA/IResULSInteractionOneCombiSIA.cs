namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA check of the interaction of shear, torsion and bending in one combination.
	/// </summary>
	public interface IResULSInteractionOneCombiSIA : IResOneCombiBase
	{
		/// <summary>Gets the shear check the interaction takes, or null.</summary>
		IResULSShearOneCombiSIA shear { get; }

		/// <summary>Gets the check value of shear with torsion.</summary>
		double CheckValueShearAndTorsion { get; }

		/// <summary>Gets the check value of shear, torsion and bending together.</summary>
		double CheckValueShearTorsionAndBending { get; }

		/// <summary>The response of the section (strains and stresses) in the combination, drawn with the interaction.</summary>
		IResOneCombiBase response { get; }
	}
}
