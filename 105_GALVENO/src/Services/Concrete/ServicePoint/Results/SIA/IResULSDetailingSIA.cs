namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The detailing check of a section's reinforcement in its ULS combinations (SIA 262 section 5), per combination.
	/// </summary>
	public interface IResULSDetailingSIA : IResListChecks
	{
		/// <summary>The result in the combination checked at the angle; with no angle, the decisive one.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle);
	}
}
