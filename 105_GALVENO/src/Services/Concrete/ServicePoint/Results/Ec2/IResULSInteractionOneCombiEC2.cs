namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 check of the interaction of shear, torsion and bending in one combination.
	/// </summary>
	public interface IResULSInteractionOneCombiEC2 : IResOneCombiBase
	{
	}
}
