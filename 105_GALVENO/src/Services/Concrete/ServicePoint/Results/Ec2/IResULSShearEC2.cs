namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The shear check of a section in its ULS combinations (EN 1992-1-1 6.2), per combination.
	/// </summary>
	public interface IResULSShearEC2 : IResListChecks
	{
		/// <summary>The result in the combination checked at the angle; with no angle, the decisive one.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle);
	}
}
