namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// Which reinforcement the reinforcement scenes draw: the one the design gave, or the current one.
	/// </summary>
	public enum ReinforcementMode
	{
		/// <summary>The reinforcement the design gave.</summary>
		Results,

		/// <summary>The reinforcement entered now.</summary>
		Current,
	}
}
