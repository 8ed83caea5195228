using System.Windows;

namespace PrideZa.Diagnostics
{
	/// <summary>
	/// Logs the code a program exits with, and the one it set for itself if they differ.
	/// </summary>
	public static class ExitCodeLogger
	{
		public static void Log(ExitEventArgs e, IIdeaLogger logger)
		{
			Log(e.ApplicationExitCode, logger);
		}

		public static void Log(int exitCode, IIdeaLogger logger)
		{
			logger.LogInformation($"Application exits with code {exitCode}");
			if (ApplicationExitCode.Value.HasValue && ApplicationExitCode.Value.Value != exitCode)
			{
				logger.LogWarning($"The exit code set by the application was {ApplicationExitCode.Value.Value}");
			}
		}
	}
}
