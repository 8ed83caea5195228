namespace SyneLin.WsBase
{
	/// <summary>
	/// The program's collector of device-independent images: the rule its debug dumps are named by.
	/// </summary>
	public static class DeviceIndependentImageCollector
	{
		public static DebugNamingRules DebugNamingRules { get; set; }
	}
}
