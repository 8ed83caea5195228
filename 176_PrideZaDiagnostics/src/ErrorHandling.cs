namespace PrideZa.Diagnostics
{
	/// <summary>
	/// The program's error handling as 158's App reaches it (ErrorHandling.ApplicationLogger).
	/// </summary>
	public static class ErrorHandling
	{
		/// <summary>
		/// Logs the code a program exits with (<see cref="ExitCodeLogger"/>).
		/// </summary>
		public static class ApplicationLogger
		{
			public static void LogApplicationExitCode(IIdeaLogger logger, int exitCode)
			{
				ExitCodeLogger.Log(exitCode, logger);
			}
		}
	}
}
