using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The stiffness of a section under its SLS combinations (EN 1992-1-1 7.4.3), short and long
	/// term.
	/// </summary>
	public interface IResSLSStiffnessEC2 : IResListChecks
	{
		/// <summary>The result of the given kind (short, long term or staged) in the combination checked at the angle.</summary>
		IResOneCombiBase GetCombiAccAngle(double? checkAngle, CalculationType type);
	}
}
