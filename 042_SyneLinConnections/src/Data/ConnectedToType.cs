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
		ConnectedToNew = NewPlate,
		ConnectedToExisting = ExistingPlate,
		ConnectedToFlange = Flange,
		ConnectedToNew2x = NewPlate2x,
	}
}
