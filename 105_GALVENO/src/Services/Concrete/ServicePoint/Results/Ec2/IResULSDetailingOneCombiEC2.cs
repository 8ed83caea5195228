namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 detailing check of a section in one combination.
	/// </summary>
	public interface IResULSDetailingOneCombiEC2 : IResOneCombiBase
	{
	}
}
