namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The effects of prestressing on a section (the report's action stages chapter shows them).
	/// </summary>
	public class ResPrestressEffects : ResListChecks
	{
	}
}
