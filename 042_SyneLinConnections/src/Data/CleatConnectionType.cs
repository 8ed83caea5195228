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

		// Values that files of another version name (LibCmdDefines): appended, so stored numbers keep theirs.
		WeldedToMember = 7,
		WeldedToConnected = 8
	}
}
