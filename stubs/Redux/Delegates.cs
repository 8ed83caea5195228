// Stand-in for Redux.NET's delegates: the reducer, the dispatcher, and middleware.
using System;

namespace Redux
{
    /// <summary>Gives the state that follows <paramref name="previousState"/> once <paramref name="action"/> is applied.</summary>
    public delegate TState Reducer<TState>(TState previousState, IAction action);

    /// <summary>Hands an action to the store; returns the action that was dispatched.</summary>
    public delegate IAction Dispatcher(IAction action);

    /// <summary>Wraps the store's dispatcher: it is given the next dispatcher and returns the one to call.</summary>
    public delegate Func<Dispatcher, Dispatcher> Middleware<TState>(IStore<TState> store);
}
