// Stand-in for Redux.NET's IStore: an observable state that changes only through dispatched actions.
using System;

namespace Redux
{
    public interface IStore<TState> : IObservable<TState>
    {
        /// <summary>Applies the action to the state and tells the subscribers the new state.</summary>
        IAction Dispatch(IAction action);

        /// <summary>The current state.</summary>
        TState GetState();

        /// <summary>The current state, as <see cref="GetState"/> gives it.</summary>
        TState State { get; }
    }
}
