using System;
using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler
{
	/// <summary>
	/// What a program's start makes of the failure that ends it (075's App).
	/// </summary>
	public static class PrideZaExceptionExtension
	{
		/// <summary>
		/// The code the failure ends the process with: the code of its message, as the error
		/// handler gives it (ErrorMessageHelper, the hash of the message of the failure that a task
		/// wrapped); the failure is logged.
		/// </summary>
		public static int GetSubErrorCode(Exception exception, IIdeaLogger ideaLogger)
		{
			Exception failure = exception.GetNonAggregatedException();
			ideaLogger.LogError($"The start failed: {failure.Message}", failure);
			return CI.Common.OSHelper.GetHashCodeOfString(failure.Message);
		}
	}
}
