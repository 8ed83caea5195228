using System;

namespace CI.Common.Exceptions
{
	/// <summary>
	/// An error after which the application cannot go on working (a corrupted database, a missing
	/// licence); the applications catch it at their start and end with its message.
	/// </summary>
	[Serializable]
	public class IdeaFatalException : Exception
	{
		public IdeaFatalException(string message)
			: base(message)
		{
		}
	}
}
