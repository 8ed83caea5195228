namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The check of the concrete cover of a section's reinforcement over its combinations.
	/// </summary>
	public class ResConcreteCover : ResListChecks
	{
	}
}
