namespace SyneLin.Connections.Data
{
	/// <summary>
	/// NewPlate is zero and is what an unset value reads as.
	/// </summary>
	public enum ConnectedToType
	{
		NewPlate,
		ExistingPlate,
		Flange,
		NewPlate2x,

		// Values that files of another version name (GussetLibCmd3, LibCmdDefines, SpliceLibCmd, TonguePlateLibCmd2): appended, so stored numbers keep theirs.
		ConnectedToNew = 4,
		ConnectedToExisting = 5,
		ConnectedToFlange = 6,
		ConnectedToNew2x = 7,
		PlateOfConnected = 8,
		None = 9,
		Free = 10,
		FixedPlate = 11,
		FixedMember = 12,
		PlacedOnMember = 13,
		PlacedOnExistingSplice = 14
	}
}
