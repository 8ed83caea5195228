using System;

namespace CI.Exceptions
{
	/// <summary>
	/// The exception that CI's own code throws for its own faults, with one of the
	/// <see cref="Messages"/> as its message.
	/// </summary>
	[Serializable]
	public class BaseException : Exception
	{
		public BaseException(string message)
			: base(message)
		{
		}
	}
}
