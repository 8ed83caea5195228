namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The shear check of a section in its ULS combinations (SIA 262 4.3.3), per combination.
	/// </summary>
	public interface IResULSShearSIA : IResListChecks
	{
		/// <summary>The result in the combination checked at the angle; with no angle, the decisive one.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle);
	}
}
