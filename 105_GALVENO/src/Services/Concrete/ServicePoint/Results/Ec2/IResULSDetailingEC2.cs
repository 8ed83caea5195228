namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The detailing check of a section's reinforcement in its ULS combinations (EN 1992-1-1 sections 8 and 9), per combination.
	/// </summary>
	public interface IResULSDetailingEC2 : IResListChecks
	{
		/// <summary>The result in the combination checked at the angle; with no angle, the decisive one.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle);
	}
}
