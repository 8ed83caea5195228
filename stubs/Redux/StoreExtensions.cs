// Stand-in for Redux.NET's store extensions: dispatching an asynchronous action creator.
using System.Threading.Tasks;

namespace Redux
{
    public static class StoreExtensions
    {
        /// <summary>Runs the creator with the store's dispatcher and state; the task ends when the creator does.</summary>
        public static Task Dispatch<TState>(this IStore<TState> store, AsyncActionsCreator<TState> actionsCreator)
        {
            return actionsCreator(store.Dispatch, store.GetState);
        }
    }
}
