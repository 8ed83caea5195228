namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 fire resistance check of a section in one combination.
	/// </summary>
	public interface IResFireResistanceOneCombiEC2 : IResOneCombiBase
	{
	}
}
