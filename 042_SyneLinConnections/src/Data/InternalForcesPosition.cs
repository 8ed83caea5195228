namespace SyneLin.Connections.Data
{
	/// <summary>
	/// The end of a beam segment that internal forces act on, as the number
	/// InternalForceOnSegmentData.Position holds: 0 the begin, 1 the end.
	/// </summary>
	public enum InternalForcesPosition
	{
		Begin = 0,
		End = 1
	}
}
