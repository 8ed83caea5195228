namespace Holders
{
	/// <summary>
	/// Which end of a beam meets the connection: its start, a point between its ends, or its end
	/// (BeamConnectionData.ConnectedEnd).
	/// </summary>
	internal enum Tier2
	{
		Start = 0,
		Middle = 1,
		End = 2
	}
}
