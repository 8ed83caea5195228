using System;

namespace PrideZa.Diagnostics
{
	public static class ExceptionExtensions
	{
		/// <summary>
		/// The failure itself rather than the AggregateException that a task wraps it in (an
		/// aggregate of several failures stays as it is).
		/// </summary>
		public static Exception GetNonAggregatedException(this Exception exception)
		{
			while (exception is AggregateException aggregate && aggregate.InnerExceptions.Count == 1)
			{
				exception = aggregate.InnerExceptions[0];
			}

			return exception;
		}
	}
}
