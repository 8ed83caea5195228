namespace AnalysisModel
{
	/// <summary>
	/// A zone along a reinforcement bar where the bar is embedded in the concrete.
	/// </summary>
	public interface IEmbedmentZone
	{
		/// <summary>
		/// Gets the relative position of the zone along the bar, 0 at its start and 1 at its end.
		/// </summary>
		double ContLen { get; }

		/// <summary>
		/// Gets the zone's offset across the bar on the positive side.
		/// </summary>
		double Upper { get; }

		/// <summary>
		/// Gets the zone's offset across the bar on the negative side.
		/// </summary>
		double Lower { get; }
	}
}
