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
		NewPlate2x
	}
}
