namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Type of IConnectedBeam.ForcesIn; Position is the zero member and so the default.
	/// </summary>
	public enum ForcesIn
	{
		Position,Node, Bolts,

		// Values that files of another version name (AddLoadDiagram, ForcesInConverter, Helper): appended, so stored numbers keep theirs.
		Center = 3,
		ConnectionPoint = 4,
		CutSection = 5,
		HingePosition = 6,
		InCenterOfCut = 7,
		NodesOfConnection = 8,
		SelectedBolts = 9
	}
}
