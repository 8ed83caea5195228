namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Ordinals start at zero with Joint, which is therefore the default value.
	/// </summary>
	public enum PlateRelatedTo
	{
		Joint,Member,Plate,CoordSys
	}
}
