namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 torsion check of a section in one combination.
	/// </summary>
	public interface IResULSTorsionOneCombiEC2 : IResOneCombiBase
	{
	}
}
