namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Bolted is zero, so an unset value reads as bolted rather than not connected.
	/// </summary>
	public enum ConnectionType
	{
		Bolted,
		Welded,
		NotConnected
	}
}
