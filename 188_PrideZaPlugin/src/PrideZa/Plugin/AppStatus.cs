namespace PrideZa.Plugin
{
	/// <summary>
	/// The state of the hosted application as the BIM plug-in hosting reports it.
	/// </summary>
	public enum AppStatus
	{
		Connected,
		Started,
		Finished,
		Closed,
		ClosedByUser,
		Disconnected,
		NotInitialized,
	}
}
