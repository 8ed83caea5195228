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

		// Values that files of another version name (GussetLibCmd3, LibCmdDefines, SpliceLibCmd, TonguePlateLibCmd2): appended, so stored numbers keep theirs; a second name of one of its own values stands for that value.
		ConnectedToNew = NewPlate,
		ConnectedToExisting = ExistingPlate,
		ConnectedToFlange = Flange,
		ConnectedToNew2x = NewPlate2x,
		PlateOfConnected = 8,
		None = 9,
		Free = 10,
		FixedPlate = 11,
		FixedMember = 12,
		PlacedOnMember = 13,
		PlacedOnExistingSplice = 14
	}
}
