namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The response of a section to its ULS combinations (EN 1992-1-1 6.1).
	/// </summary>
	public class ResULSResponseEC2 : ResListChecks, IResULSResponseEC2
	{
	}
}
