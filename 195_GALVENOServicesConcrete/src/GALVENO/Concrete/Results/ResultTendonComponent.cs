namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a tendon.
	/// </summary>
	public class ResultTendonComponent : ResultReinforcementComponent, IResultTendonComponent
	{
	}
}
