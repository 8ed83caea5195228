using System;
using System.Text;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// Messages of an exception and of the exceptions inside it, for the licence log and for the
	/// message a refused start shows.
	/// </summary>
	public static class ExceptionExtensions
	{
		/// <summary>The exception's message followed by those of its inner exceptions.</summary>
		public static string GetExceptionWithAllInnerMessages(this Exception exception)
		{
			var messages = new StringBuilder();
			for (Exception current = exception; current != null; current = current.InnerException)
			{
				if (messages.Length > 0)
				{
					messages.Append(" ---> ");
				}
				messages.Append(current.GetType().Name).Append(": ").Append(current.Message);
			}
			return messages.ToString();
		}

		/// <summary>The innermost exception: the one that started the failure.</summary>
		public static Exception GetInnermostException(this Exception exception)
		{
			Exception current = exception;
			while (current.InnerException != null)
			{
				current = current.InnerException;
			}
			return current;
		}
	}
}
