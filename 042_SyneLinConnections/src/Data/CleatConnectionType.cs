namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Values rely on declaration order, so inserting a member shifts every later number.
	/// </summary>
	public enum CleatConnectionType
	{
		Welded,
		Bolted,
		WeldedToConnectedMember,
		BoltedToConnectedMember,
		BoltedNotConnected,
		WeldedNotConnected,
		NotConnected,
		WeldedToConnected = WeldedToConnectedMember,
		WeldedToMember = NotConnected + 1,
	}
}
