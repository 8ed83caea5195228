namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 fatigue check of a section in one combination.
	/// </summary>
	public class ResFatigueOneCombiEC2 : ResOneCombiBase
	{
	}
}
