using System;
using Prism.Services.Dialogs;
using Redux;

namespace GALVENO.UI.Common.Mvvm
{
	/// <summary>
	/// The base of the view models that show the state of a store: a derived class subscribes to the changes
	/// of the state that it shows, and dispatches its actions to the store.
	/// </summary>
	/// <typeparam name="TState">The state of the store.</typeparam>
	public class ReduxViewModelBase<TState> : ViewModelBase
	{
		/// <summary>The store whose state the view model shows.</summary>
		protected readonly IStore<TState> store;

		private IDisposable storeChangedUnsubscriber;

		/// <summary>Initializes a new instance of the <see cref="ReduxViewModelBase{TState}"/> class with no store
		/// (a dialog's view model that edits what it is handed and dispatches nothing).</summary>
		public ReduxViewModelBase()
			: this(null)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="ReduxViewModelBase{TState}"/> class.</summary>
		/// <param name="store">The store.</param>
		/// <param name="dialogService">The service that the view model opens its dialogs with, or null.</param>
		public ReduxViewModelBase(IStore<TState> store, IDialogService dialogService = null)
			: base(dialogService)
		{
			this.store = store;
		}

		/// <summary>Subscribes to the changes of the state; a second call while subscribed does nothing.</summary>
		public void SubsribeStoreChanges()
		{
			if (this.storeChangedUnsubscriber == null)
			{
				this.storeChangedUnsubscriber = this.SubsribeStoreChangesInternal(this.store);
			}
		}

		/// <summary>Ends the subscription to the changes of the state.</summary>
		public void UnsubsribeStoreChanges()
		{
			this.storeChangedUnsubscriber?.Dispose();
			this.storeChangedUnsubscriber = null;
		}

		/// <summary>Subscribes to the changes of the state that the view model shows; the base subscribes to none.</summary>
		/// <param name="store">The store.</param>
		/// <returns>What ends the subscription, or null.</returns>
		protected virtual IDisposable SubsribeStoreChangesInternal(IStore<TState> store)
		{
			return null;
		}
	}
}
