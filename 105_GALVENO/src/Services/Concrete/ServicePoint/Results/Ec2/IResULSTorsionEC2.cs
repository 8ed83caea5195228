namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 torsion check of a section over its ULS combinations (EN 1992-1-1 6.3).
	/// </summary>
	public interface IResULSTorsionEC2 : IResListChecks
	{
		/// <summary>Gets the decisive combination's result.</summary>
		IResULSTorsionOneCombiEC2 TorsionExtremeCombi { get; }
	}
}
