namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The check of a section for shear, torsion and bending together in its ULS combinations (SIA 262 4.3), per combination.
	/// </summary>
	public interface IResULSInteractionSIA : IResListChecks
	{
		/// <summary>The result in the combination checked at the angle; with no angle, the decisive one.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle);

		/// <summary>The result in the decisive combination.</summary>
		IResULSInteractionOneCombiSIA InteractionExtremeCombi { get; }
	}
}
