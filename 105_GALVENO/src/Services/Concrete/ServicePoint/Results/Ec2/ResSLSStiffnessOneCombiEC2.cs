namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The stiffnesses of a section in one serviceability combination (EN 1992-1-1 7.4.3).
	/// </summary>
	public class ResSLSStiffnessOneCombiEC2 : ResSLSStiffnessOneCombi
	{
	}
}
