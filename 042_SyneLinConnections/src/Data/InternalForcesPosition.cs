namespace SyneLin.Connections.Data
{
	/// <summary>
	/// The end of a beam segment that internal forces act on (InternalForceOnSegmentData.Position).
	/// </summary>
	public enum InternalForcesPosition
	{
		Begin = 0,
		End = 1
	}
}
