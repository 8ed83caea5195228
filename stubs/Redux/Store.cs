// Stand-in for Redux.NET's Store: applies its reducer to each dispatched action, keeps the new
// state and tells its subscribers; a new subscriber is told the current state at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Redux
{
    public class Store<TState> : IStore<TState>
    {
        private readonly object sync = new object();
        private readonly Reducer<TState> reducer;
        private readonly Dispatcher dispatcher;
        private readonly List<IObserver<TState>> observers = new List<IObserver<TState>>();
        private TState state;

        public Store(Reducer<TState> reducer, TState initialState = default, params Middleware<TState>[] middlewares)
        {
            this.reducer = reducer ?? throw new ArgumentNullException(nameof(reducer));
            this.state = initialState;
            Dispatcher next = this.InnerDispatch;
            // The first middleware given is the first to see an action.
            foreach (Middleware<TState> middleware in (middlewares ?? Array.Empty<Middleware<TState>>()).Reverse())
            {
                next = middleware(this)(next);
            }

            this.dispatcher = next;
        }

        public IAction Dispatch(IAction action) => this.dispatcher(action);

        public TState GetState()
        {
            lock (this.sync)
            {
                return this.state;
            }
        }

        public TState State => this.GetState();

        public IDisposable Subscribe(IObserver<TState> observer)
        {
            if (observer == null)
            {
                throw new ArgumentNullException(nameof(observer));
            }

            TState current;
            lock (this.sync)
            {
                this.observers.Add(observer);
                current = this.state;
            }

            observer.OnNext(current);
            return new Unsubscriber(this, observer);
        }

        private IAction InnerDispatch(IAction action)
        {
            TState next;
            IObserver<TState>[] listeners;
            lock (this.sync)
            {
                this.state = this.reducer(this.state, action);
                next = this.state;
                listeners = this.observers.ToArray();
            }

            foreach (IObserver<TState> observer in listeners)
            {
                observer.OnNext(next);
            }

            return action;
        }

        private sealed class Unsubscriber : IDisposable
        {
            private readonly Store<TState> store;
            private readonly IObserver<TState> observer;

            public Unsubscriber(Store<TState> store, IObserver<TState> observer)
            {
                this.store = store;
                this.observer = observer;
            }

            public void Dispose()
            {
                lock (this.store.sync)
                {
                    this.store.observers.Remove(this.observer);
                }
            }
        }
    }
}
