using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The crack width of a section under its SLS combinations (EN 1992-1-1 7.3.4).
	/// </summary>
	public interface IResSLSCrackWidthEC2 : IResListChecks
	{
		/// <summary>The result in the combination checked at the angle; with no angle, the decisive one.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle);

		/// <summary>The result of the given kind (short or long term) in the combination checked at the angle.</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle, CalculationType type);
	}
}
