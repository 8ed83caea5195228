using System;
using System.Linq;
using PrideZa.Diagnostics;

namespace PrideZa.Controls.Common
{
	/// <summary>
	/// Writes the launcher's user actions and failures to its log.
	/// </summary>
	public static class LogHelper
	{
		/// <summary>
		/// Logs a message, or where the user acted and what he did, with the detail when given.
		/// </summary>
		public static void Info(IIdeaLogger logger, string place, string action = null, object detail = null)
		{
			logger.LogInformation(string.Join(" ", new[] { place, action, detail?.ToString() }.Where(p => p != null)));
		}

		/// <summary>
		/// Logs a failure and the exception that caused it.
		/// </summary>
		public static void Error(IIdeaLogger logger, string place, Exception exception)
		{
			logger.LogError(place, exception);
		}
	}
}
