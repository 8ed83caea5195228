// Stand-in for Redux.NET's store extensions: the other name the parts call the store's dispatch by.
namespace Redux
{
    public static class StoreExtensions
    {
        /// <summary>Dispatches the action, as <see cref="IStore{TState}.Dispatch"/> does.</summary>
        public static IAction ActionDispatch<TState>(this IStore<TState> store, IAction action) => store.Dispatch(action);
    }
}
