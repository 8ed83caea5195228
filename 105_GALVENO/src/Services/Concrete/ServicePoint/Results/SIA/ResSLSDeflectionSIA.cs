namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The deflection check of a section in its SLS combinations (SIA 262 4.4.3): one result per combination.
	/// </summary>
	public class ResSLSDeflectionSIA : ResListChecks, IResSLSDeflectionSIA
	{
	}
}
