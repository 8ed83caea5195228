using System;
using System.Windows;
using PrideZa.Diagnostics.ExceptionHandler;

namespace PrideZa.AppErrorHandler
{
	/// <summary>
	/// Hands the exceptions that reach a program's dispatcher unhandled to a handler the program
	/// registers (the connection app's handler of a failed load of the MPRL user tables): those whose
	/// chain carries the "filename" entry that the MPRL storage attaches to a failed load. An
	/// exception another handler has already handled is left alone; one the handler answered with a
	/// message box counts as handled.
	/// </summary>
	public static class ExceptionHandler
	{
		public delegate HandlingResult ExceptionHandlerDelegate(Exception exception, string sourceId);

		public static void Register(Application application, ExceptionHandlerDelegate handler)
		{
			application.DispatcherUnhandledException += (sender, e) =>
			{
				if (!e.Handled && CarriesFileName(e.Exception) && handler(e.Exception, e.Exception.Source) == HandlingResult.ShowMessageBox)
				{
					e.Handled = true;
				}
			};
		}

		private static bool CarriesFileName(Exception exception)
		{
			for (; exception != null; exception = exception.InnerException)
			{
				if (exception.Data.Contains("filename"))
				{
					return true;
				}
			}

			return false;
		}
	}
}
