namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The response of a section to its ULS combinations (EN 1992-1-1 6.1): per combination the plane
	/// of strain and the strains and stresses in its points against their limits.
	/// </summary>
	public interface IResULSResponseEC2 : IResListChecks
	{
		/// <summary>The result in the combination checked at the angle; with no angle, the decisive one.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle);
	}
}
