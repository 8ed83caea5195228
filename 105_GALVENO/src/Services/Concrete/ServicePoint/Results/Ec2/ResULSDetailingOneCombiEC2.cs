namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 detailing check of a section in one combination.
	/// </summary>
	public class ResULSDetailingOneCombiEC2 : ResOneCombiBase, IResULSDetailingOneCombiEC2
	{
	}
}
