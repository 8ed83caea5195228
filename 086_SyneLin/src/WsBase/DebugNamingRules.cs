namespace SyneLin.WsBase
{
	/// <summary>
	/// How collected images are named when they are dumped for debugging.
	/// </summary>
	public enum DebugNamingRules
	{
		TypeAndFileName
	}
}
