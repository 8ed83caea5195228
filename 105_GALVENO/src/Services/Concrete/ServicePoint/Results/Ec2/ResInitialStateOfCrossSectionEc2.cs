namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The initial state of a section checked to EN 1992 over its combinations.
	/// </summary>
	public class ResInitialStateOfCrossSectionEc2 : ResInitialStateOfCrossSection
	{
	}
}
