namespace SyneLin.MprlModel
{
	/// <summary>
	/// The kind of fastener an MPRL element is.
	/// </summary>
	public enum FastenerType
	{
		Bolt,
		BoltAssembly,
		COLD_ROLLED,
		RAISED_COLD_WORKED,
		DRY_UTILITY_LINES,
	}
}
