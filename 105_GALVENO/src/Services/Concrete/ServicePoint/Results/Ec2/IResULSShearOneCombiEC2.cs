namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 shear check of a section in one combination.
	/// </summary>
	public interface IResULSShearOneCombiEC2 : IResOneCombiBase
	{
		/// <summary>Gets the design shear force.</summary>
		double ved { get; }

		/// <summary>Gets the reduction factor of the shear resistance (NaN where it does not apply).</summary>
		double chi { get; }
	}
}
