namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 stress limitation check of a section in one combination.
	/// </summary>
	public class ResSLSStressLimitationOneCombiEC2 : ResOneCombiExtended
	{
	}
}
