using System;
using PrideZa.Diagnostics;

namespace GALVENO.StartupApp
{
	/// <summary>
	/// The start-up controller's log calls: an error with its exception, an information with its
	/// context.
	/// </summary>
	internal static class LoggerExtensions
	{
		internal static void AddError(this IIdeaLogger logger, string message, Exception exception)
		{
			logger.Error(exception, message);
		}

		internal static void AddInfo(this IIdeaLogger logger, string message, object context)
		{
			logger.LogInformation(message, context);
		}
	}
}
