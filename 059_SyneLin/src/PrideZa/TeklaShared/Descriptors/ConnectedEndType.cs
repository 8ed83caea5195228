namespace PrideZa.TeklaShared.Descriptors
{
	/// <summary>
	/// Which part of a beam meets the connection: its start, its middle (the beam runs through)
	/// or its end.
	/// </summary>
	internal enum ConnectedEndType
	{
		Start = 0,
		Middle = 1,
		End = 2
	}
}
