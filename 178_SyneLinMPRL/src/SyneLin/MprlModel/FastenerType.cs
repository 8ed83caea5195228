namespace SyneLin.MprlModel
{
	/// <summary>
	/// The kind of fastener an MPRL element is.
	/// </summary>
	public enum FastenerType
	{
		Bolt,
		BoltAssembly,
	}
}
