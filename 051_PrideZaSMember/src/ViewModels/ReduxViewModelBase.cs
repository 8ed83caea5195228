/*
 * Gives view models a Redux store of SMemberState and at most one store subscription, which an
 * overridable hook creates and which is disposed on request. Subclasses override
 * SubsribeStoreChangesInternal to subscribe, and callers pair SubsribeStoreChanges with
 * UnsubsribeStoreChanges. Two static helpers fill a view-model collection from scratch or apply
 * the differences between an old and a new model list.
 */
namespace PrideZa.SMember.ViewModels
{
	using Prism.Services.Dialogs;
	using Redux;
	using System;
	using GALVENO.UI.Common.Mvvm;
	using PrideZa.SMemberStore.States;
	using GALVENO.UI.Common;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	
	public class ReduxViewModelBase : ViewModelBase
	{
		protected readonly IStore<SMemberState> store;
		private IDisposable storeChangedUnsubscriber;

		#region Constructors

		public ReduxViewModelBase() : base(null)
        {
        }

		public ReduxViewModelBase(IStore<SMemberState> store, IDialogService ds = null) : base(ds)
		{
			this.store = store;
		}

		#endregion

		#region Public Methods

		public void SubsribeStoreChanges()
		{
			// Repeated calls keep the first subscription; if the hook returned null, the field
			// stays null and a later call tries the hook again.
			if (storeChangedUnsubscriber != null)
			{
				return;
			}

			this.storeChangedUnsubscriber = SubsribeStoreChangesInternal(this.store);
		}

		public void UnsubsribeStoreChanges()
		{
			this.storeChangedUnsubscriber?.Dispose();
			this.storeChangedUnsubscriber = null;
		}

		#endregion
		#region Protected Methods

		protected static int RefreshCollection<TModel, TViewModel>(
			IList<TModel> oldModel,
			IList<TModel> newModel,
			System.Collections.ObjectModel.Collection<TViewModel> viewModel,
			Func<TModel, TViewModel> viewModelSelector,
			out IList<TViewModel> removedItems)
		{
			if (oldModel == null)
			{
				viewModel.AddRange(newModel.Select(viewModelSelector));
				removedItems = new TViewModel[0];
				// Returns 0 when items were added and -1 when the new list is empty; unlike the
				// overload below, existing items are not cleared first.
				return viewModel.Count > 0 ? 0 : -1;
			}

			var diffs = newModel.Compare(oldModel);
			return viewModel.ApplyDiffs(
				newModel,
					viewModelSelector,
					null,
					diffs,
					out removedItems);
		}

		protected static int RefreshCollection<TModel, TViewModel>(
			IList<TModel> oldModel,
			IList<TModel> newModel,
			System.Collections.ObjectModel.Collection<TViewModel> viewModel,
			Func<TModel, TViewModel> viewModelSelector,
			Action<TViewModel, TModel> viewModelUpdater = null)
		{
			if (oldModel == null)
			{
				viewModel.Clear();
				viewModel.AddRange(newModel.Select(viewModelSelector));
				return viewModel.Count > 0 ? 0 : -1;
			}

			var diffs = newModel.Compare(oldModel);
			return viewModel.ApplyDiffs(
				newModel,
					viewModelSelector,
					viewModelUpdater,
					diffs);
		}

		/// <summary>
		/// The default returns null, so the base class holds no subscription.
		/// </summary>
		protected virtual IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
		{
			return null;
		}

		#endregion
	}
}
