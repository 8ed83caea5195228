namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The check against brittle failure of a section (SIA 262 4.4.2), per combination.
	/// </summary>
	public class ResSLSBrittleFailureSIA : ResListChecks
	{
	}
}
