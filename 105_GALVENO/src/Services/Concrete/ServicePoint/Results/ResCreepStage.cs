namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The creep coefficient of one construction stage's concrete: the creep of a staged section,
	/// shown in the protocol in its own table of the stages.
	/// </summary>
	public class ResCreepStage : ResCreep, IResCreepStage
	{
	}
}
