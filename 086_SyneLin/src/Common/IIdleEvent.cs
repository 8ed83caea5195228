using System;

namespace SyneLin.Common
{
	/// <summary>
	/// Raised when the program's user interface has nothing to do: the controllers do their deferred work
	/// then.
	/// </summary>
	public interface IIdleEvent
	{
		event EventHandler Idle;
	}
}
