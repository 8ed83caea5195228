namespace PrideZa.Diagnostics
{
	/// <summary>
	/// The exit code the program has chosen for itself before it shuts down (the automation's
	/// restart code, or the code of the restarted copy).
	/// </summary>
	public static class ApplicationExitCode
	{
		public static int? Value { get; private set; }

		public static void Set(int exitCode)
		{
			Value = exitCode;
		}
	}
}
