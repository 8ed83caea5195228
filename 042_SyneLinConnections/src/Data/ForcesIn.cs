namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Type of IConnectedBeam.ForcesIn; Position is the zero member and so the default.
	/// </summary>
	public enum ForcesIn
	{
		Position,Node, Bolts
	}
}
