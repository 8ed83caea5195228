namespace PrideZa.Plugin
{
	/// <summary>
	/// The state of the hosted application as the BIM plug-in hosting reports it. The hostings send
	/// Connected once the other end is up (026's checkbot module reads it as the default value, 169's
	/// as Started) and Finished when the session ends; the links wait for that end under the names
	/// Finished, Closed, ClosedByUser or Disconnected, so each pair names one state.
	/// </summary>
	public enum AppStatus
	{
		Connected,
		Started = Connected,
		Finished,
		Closed = Finished,
		ClosedByUser = Finished,
		Disconnected = Finished,
		NotInitialized,
	}
}
