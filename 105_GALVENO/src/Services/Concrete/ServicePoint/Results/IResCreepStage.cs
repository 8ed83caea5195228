namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The creep of a construction stage (<see cref="ResCreepStage"/>), as the explanation tables
	/// tell it from the creep of the whole section.
	/// </summary>
	public interface IResCreepStage : IResCreep
	{
	}
}
