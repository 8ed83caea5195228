namespace GALVENO.Services.Concrete.ServicePoint.Results.GFRP
{
	/// <summary>
	/// The response of a section reinforced with GFRP bars to its ULS combinations (strains and stresses under the design forces).
	/// </summary>
	public class ResULSCheckResponseGFRP : ResListChecks
	{
	}
}
