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

		// Values that files of another version name (AddDimLines.SpliceStub, AddDimLines.EndPlateStiffener, AddDimLines.TongueGeneralPlate): appended, so stored numbers keep theirs
		Anchored = 3,
		Beam = 4,
		BetweenBothSides = 5,

		// Values that files of another version name (EndPlateDataSubLib, EndPlateLibCmd, EndPlateOnFlangesLibCmd, FinPlateLibCmd, FinPlateLibCmd2, SpliceLibCmd, TonguePlateLibCmd2): appended, so stored numbers keep theirs; a second name of one of its own values stands for that value.
		BoltAndWeld = 6,
		Weld = Welded,
		Bolt = Bolted,
		BeamAndColumnFlange = 9,
		Beams = 10,
		BeamAndColumnWeb = 11,
		FilletWelded = 12,
		BoltsAndWelds = 13,
		WeldedAndBolted = 14,

		// Values that files of another version name (FinPlateLibCmd): appended, so stored numbers keep theirs.
		WeldsOnly = 15
	}
}
