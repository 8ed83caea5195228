// Stand-in for Redux.NET's delegates: the reducer, the dispatcher, middleware and async action creators.
using System;
using System.Threading.Tasks;

namespace Redux
{
    /// <summary>Gives the state that follows <paramref name="previousState"/> once <paramref name="action"/> is applied.</summary>
    public delegate TState Reducer<TState>(TState previousState, IAction action);

    /// <summary>Hands an action to the store; returns the action that was dispatched.</summary>
    public delegate IAction Dispatcher(IAction action);

    /// <summary>Wraps the store's dispatcher: it is given the next dispatcher and returns the one to call.</summary>
    public delegate Func<Dispatcher, Dispatcher> Middleware<TState>(IStore<TState> store);

    /// <summary>An asynchronous piece of work that may dispatch actions and read the current state.</summary>
    public delegate Task AsyncActionsCreator<TState>(Dispatcher dispatcher, Func<TState> getState);
}
