namespace SyneLin.WsCommon
{
	/// <summary>
	/// What a program started by the automation hands back to it: the exit code that asks the
	/// automation to start the program again (after its first-run setup), 0 when none is set.
	/// </summary>
	public static class Ot2SeOptions
	{
		public static int AutomatizationAppNeedsRestartRequired { get; private set; }

		public static void SetAutomatizationAppNeedsRestartRequired(int exitCode)
		{
			AutomatizationAppNeedsRestartRequired = exitCode;
		}
	}
}
