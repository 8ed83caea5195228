using System;
using System.Threading.Tasks;
using Redux;

namespace CI.Common.Store.Actions
{
	/// <summary>
	/// An asynchronous action creator: given the store's dispatcher and its current state, it runs
	/// its work and dispatches the actions that the work gives; the task ends with the work.
	/// </summary>
	public delegate Task AsyncActionsCreator<TState>(Dispatcher dispatch, Func<TState> getState);
}
