namespace SyneLin.Connections.Data
{
	/// <summary>
	/// How the rows or columns of a fastener grid are laid out.
	/// </summary>
	public enum ConnectorGridType
	{
		None,
		Auto,
		Regular,
		FirstShifted,
		SecondShifted,
		FirstShifted2,
		SecondShifted2,
		XY_coordinates,
	}
}
