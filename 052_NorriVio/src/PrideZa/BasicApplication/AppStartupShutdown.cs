using System;
using System.Windows;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// A program's start and end as the suite's error handler (<see cref="ErrorMessageHelper"/>)
	/// takes them: the exit code of a start that failed, and the exit code's record at the end.
	/// </summary>
	public static class AppStartupShutdown
	{
		public static int ExitCodeFromException(Exception exception, IIdeaLogger logger)
		{
			return ErrorMessageHelper.HandleApplicationStartupException(exception, logger);
		}

		public static void ApplicationExit(ExitEventArgs e, IIdeaLogger logger)
		{
			ErrorMessageHelper.HandleApplicationExitError(e, logger);
		}
	}
}
