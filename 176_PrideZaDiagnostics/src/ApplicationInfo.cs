using System;
using System.Reflection;

namespace PrideZa.Diagnostics
{
	/// <summary>
	/// What the running program says of itself in its log: its application name, process type and
	/// product name (set at the start), and its version.
	/// </summary>
	public static class ApplicationInfo
	{
		private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("diagnostics.applicationinfo");

		public static string ApplicationName { get; private set; }

		public static string ProcessType { get; private set; }

		public static string ProductName { get; private set; }

		public static Version Version => (Assembly.GetEntryAssembly() ?? typeof(ApplicationInfo).Assembly).GetName().Version;

		public static void SetApplicationName(string applicationName)
		{
			ApplicationName = applicationName;
		}

		public static void SetProcessType(string processType)
		{
			ProcessType = processType;
		}

		public static void SetProductName(string productName)
		{
			ProductName = productName;
		}

		/// <summary>
		/// The event that the program's log records as it starts.
		/// </summary>
		public static IdeaEvent GetStartupInfo()
		{
			return new ApplicationStartedEvent();
		}

		/// <summary>
		/// The event that the program's log records as it exits with the exit code.
		/// </summary>
		public static IdeaEvent GetExitInfo(int exitCode)
		{
			return new ApplicationExitedEvent(exitCode);
		}

		public static void OnExit()
		{
			logger.LogInformation($"{ProductName ?? ApplicationName} ({ProcessType}) {Version} exits");
		}
	}
}
