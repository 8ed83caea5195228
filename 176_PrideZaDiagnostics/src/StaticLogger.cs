using System;
using PrideZa.Diagnostics.Internal;

namespace PrideZa.Diagnostics
{
	/// <summary>
	/// The start-up program's way to its diagnostics (075's App): the program's log and error
	/// reports, set up as IdeaDiagnostics.Init sets them up.
	/// </summary>
	public static class StaticLogger
	{
		public static IDisposable CreateIdeaDiagnostics(string fileName, bool exposedLogEnabled, string sentryDsn, bool sendErrorReports, string applicationName, string settingFilePath, bool sendSessionReports, IdeaWindowsInformationGetter ideaWindowsInformationGetter, string ideaWcfLogFilePath, params object[] errorReportingOptions)
		{
			return IdeaDiagnostics.Init(fileName, exposedLogEnabled, sentryDsn, sendErrorReports, applicationName, settingFilePath, sendSessionReports, ideaWindowsInformationGetter, ideaWcfLogFilePath, errorReportingOptions);
		}
	}
}
