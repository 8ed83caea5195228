namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The shrinkage strain of the section's concrete over one time interval (EN 1992-1-1 3.1.4, B.2) with the values it is worked out from.
	/// </summary>
	public class ResShrinkageEC2 : ResShrinkage
	{
	}
}
