namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The response of a section to its ULS combinations (SIA 262): the strains and stresses of each combination.
	/// </summary>
	public class ResULSCheckResponseSIA : ResListChecks
	{
	}
}
