namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The check of a section for shear, torsion and bending together in its ULS combinations (EN 1992-1-1 6.2 and 6.3), per combination.
	/// </summary>
	public interface IResULSInteractionEC2 : IResListChecks
	{
		/// <summary>The result in the combination checked at the angle; with no angle, the decisive one.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle);
	}
}
