namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The characteristics of a cracked and uncracked section (SIA 262) over its combinations.
	/// </summary>
	public class ResCrossSectionCharacteristicsSIA : ResListChecks
	{
	}
}
