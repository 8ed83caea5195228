namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 check of the interaction of shear, torsion and bending in one combination.
	/// </summary>
	public interface IResULSInteractionOneCombiEC2 : IResOneCombiBase
	{
		/// <summary>Gets the shear check the interaction takes, or null.</summary>
		IResULSShearOneCombiEC2 shear { get; }

		/// <summary>Gets the check value of shear with torsion.</summary>
		double CheckValueShearAndTorsion { get; }

		/// <summary>Gets the check value of shear, torsion and bending together.</summary>
		double CheckValueShearTorsionAndBending { get; }

		/// <summary>Gets the response of the section to the combination's design forces that the interaction takes, or null.</summary>
		IResULSResponseOneCombiEC2 response { get; }
	}
}
