namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The response of a section to one ULS combination (SIA 262).
	/// </summary>
	public class ResULSCheckResponseOneCombiSIA : ResULSCheckResponseOneCombi
	{
	}
}
