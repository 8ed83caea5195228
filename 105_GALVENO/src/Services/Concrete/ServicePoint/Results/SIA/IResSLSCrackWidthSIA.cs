using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The crack width of a section under its SLS combinations (SIA 262 4.4.2), short and long
	/// term.
	/// </summary>
	public interface IResSLSCrackWidthSIA : IResListChecks
	{
		/// <summary>Gets the decisive combination.</summary>
		ResSLSCrackWidthOneCombiSIA CrackWidthExtremeCombi { get; }

		/// <summary>The result in the combination checked at the angle; with no angle, the decisive one.</summary>
		IResOneCombiBase GetCombiAccAngle(double? checkAngle);

		/// <summary>The result of the given kind (short, long term or staged) in the combination checked at the angle.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle, CalculationType type);
	}
}
