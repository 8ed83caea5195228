using System;
using System.Windows;
using PrideZa.Diagnostics;

namespace PrideZa.SMemberApp
{
	/// <summary>
	/// The app's error reporting: the project and product it reports under, and the handlers that
	/// log an unhandled error of the program (by its name) or of its WPF application. The error
	/// reporting service is not contacted: an error goes to the program's log.
	/// </summary>
	public static class AppErrorHandler
	{
		private static IIdeaLogger logger = IdeaDiagnostics.GetLogger("PrideZa.AppErrorHandler");

		public static string ProjectId { get; set; }

		public static int ProductId { get; set; }

		/// <summary>Logs the process's unhandled errors under the program's name.</summary>
		public static void Register(string applicationName)
		{
			logger = IdeaDiagnostics.GetLogger(applicationName);
			AppDomain.CurrentDomain.UnhandledException += (sender, e) => logger.LogError($"Unhandled error in {applicationName} ({ProjectId}, {ProductId}).", e.ExceptionObject as Exception);
		}

		/// <summary>Logs the application's dispatcher errors as well.</summary>
		public static void Register(Application application)
		{
			application.DispatcherUnhandledException += (sender, e) => logger.LogError($"Unhandled error ({ProjectId}, {ProductId}).", e.Exception);
		}
	}
}
