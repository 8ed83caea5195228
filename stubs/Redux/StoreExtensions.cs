// Stand-in for Redux.NET's store extensions: dispatching an asynchronous action creator; the other
// names the parts call the store's state and dispatch by.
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

        /// <summary>The store's current state, as <see cref="IStore{TState}.GetState"/> gives it.</summary>
        public static TState Current<TState>(this IStore<TState> store) => store.GetState();

        /// <summary>Dispatches the action, as <see cref="IStore{TState}.Dispatch"/> does.</summary>
        public static IAction PassAction<TState>(this IStore<TState> store, IAction action) => store.Dispatch(action);

        /// <summary>Dispatches the action, as <see cref="IStore{TState}.Dispatch"/> does.</summary>
        public static IAction ActionDispatch<TState>(this IStore<TState> store, IAction action) => store.Dispatch(action);
    }
}
