using System;

namespace Licensing
{
	/// <summary>
	/// The message of an exception.
	/// </summary>
	internal static class ExceptionMessageFormatter
	{
		internal static string Execute(Exception exception)
		{
			return exception.Message;
		}
	}
}
