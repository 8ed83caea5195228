namespace GALVENO.Results
{
	/// <summary>
	/// A tendon in a construction stage, by their ids.
	/// </summary>
	public interface ITendonStage
	{
		int TendonId { get; }

		int StageId { get; }
	}
}
