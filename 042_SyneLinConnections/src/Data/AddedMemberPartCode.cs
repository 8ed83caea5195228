namespace SyneLin.Connections.Data
{
	/// <summary>
	/// End is declared first, so it is the default value zero, not Begin.
	/// </summary>
	public enum AddedMemberPartCode
	{
		End,
		Begin,
		PlusPart = End,
		MinusPart = Begin,
	}
}
