using System;

namespace CI.Common
{
	/// <summary>
	/// An error the programs report to the user with its message (an unsupported synchronization,
	/// a project of a newer version) and then go on working.
	/// </summary>
	[Serializable]
	public class IdeaException : Exception
	{
		public IdeaException(string message)
			: base(message)
		{
		}
	}
}
