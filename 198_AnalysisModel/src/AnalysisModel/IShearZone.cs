namespace AnalysisModel
{
	/// <summary>
	/// A zone of a member that carries its own shear reinforcement.
	/// </summary>
	public interface IShearZone
	{
		int Id { get; }

		/// <summary>
		/// Gets or sets the id of the reinforcement list the zone takes its stirrups from.
		/// </summary>
		int ReinforcementListId { get; set; }
	}
}
