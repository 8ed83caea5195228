namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The check of the redistribution of moments of a section (EN 1992-1-1 5.5) over its combinations.
	/// </summary>
	public class ResULSRedistributionEC2 : ResListChecks
	{
	}
}
