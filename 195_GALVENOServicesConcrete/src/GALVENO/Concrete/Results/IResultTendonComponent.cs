namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in a tendon.
	/// </summary>
	public interface IResultTendonComponent : IResultReinforcementComponent
	{
	}
}
