namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Bolted is zero, so an unset value reads as bolted rather than not connected.
	/// </summary>
	public enum ConnectionType
	{
		Bolted,
		Welded,
		NotConnected,

		// Values that files of another version name (AddDimLines.5, AddDimLines.6, AddDimLines.7): appended, so stored numbers keep theirs.
		Anchored = 3,
		Beam = 4,
		BetweenBothSides = 5
	}
}
