namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The response of a section to the design forces of one ULS combination, as the EC2 check
	/// service finds it.
	/// </summary>
	public class ResULSResponseOneCombiEC2 : ResULSCheckResponseOneCombi, IResULSResponseOneCombiEC2
	{
	}
}
