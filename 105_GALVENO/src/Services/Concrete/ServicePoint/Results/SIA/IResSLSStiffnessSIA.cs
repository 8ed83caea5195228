using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The stiffness of a section under its SLS combinations (SIA 262 4.4.3), short and long term.
	/// </summary>
	public interface IResSLSStiffnessSIA : IResListChecks
	{
		/// <summary>The result of the given kind (short, long term or staged) in the combination checked at the angle.</summary>
		IResOneCombiBase GetCombiAccAngle(double? checkAngle, CalculationType type);
	}
}
