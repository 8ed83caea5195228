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
		WeldedToConnected = 8,

		// Values that files of another version name (CleatLibCmd): appended, so stored numbers keep theirs.
		ToConnectionPlate = 9,
		BehindProfileBolted = 10,
		BehindMemberFlange = 11,
		Betweenplates = 12,
		ToConnectionPlateBehindMemberFlange = 13,
		ToConnectionPlateBolted = 14,
		ToProfile = 15
	}
}
