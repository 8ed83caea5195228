namespace SyneLin.Common
{
	/// <summary>
	/// The program's debug feature bits: the default set, to which the "-flags N" switch of the
	/// command line adds N.
	/// </summary>
	public static class DebugFeatures
	{
		public const int Default = 0;

		public static int Flags { get; set; } = Default;
	}
}
