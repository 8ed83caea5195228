using System.Threading.Tasks;
using Redux;

namespace CI.Common.Store.Actions
{
	/// <summary>
	/// Dispatches an asynchronous action creator to a store.
	/// </summary>
	public static class AsyncActionsCreatorExtensions
	{
		/// <summary>
		/// Runs the creator with the store's dispatch and state; returns the creator's task.
		/// </summary>
		public static Task Dispatch<TState>(this IStore<TState> store, AsyncActionsCreator<TState> actionsCreator)
		{
			return actionsCreator(store.Dispatch, store.GetState);
		}
	}
}
