using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The cross-section characteristics of a section in one loading state (EC2).
	/// </summary>
	public interface IResCrossSectionCharacteristicsEC2 : IResultCheckBase
	{
	}
}
