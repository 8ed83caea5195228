/*
 * Supplies the shared base for result tables: a collection view property, a virtual Refresh whose
 * object parameter subclasses cast to a load case id, and a generic layer that tracks the selected
 * row.
 */
using GALVENO.UI.Common.Mvvm;
using Prism.Events;
using System;
using System.ComponentModel;

namespace PrideZa.SMember.ViewModels.Results
{
	/// <summary>
	/// Result items view model
	/// </summary>
	public abstract class ResultItemsViewModel : ViewModelBase
	{
		/// <summary>
		/// Load case id that the subclasses' filters treat as a request for extreme rows instead of
		/// a single load case.
		/// </summary>
		protected const int LoadCaseExtremeId = -1;

		private ICollectionView itemsView;

		protected ResultItemsViewModel()
			: base(null)
		{
		}

		public ICollectionView ItemsView
		{
			get => this.itemsView;
			internal set => this.SetProperty(ref this.itemsView, value);
		}

		/// <summary>
		/// The rows' view under the name the NLA tables' scroll helper reads (<see cref="ItemsView"/>).
		/// </summary>
		public ICollectionView SelectionCollection => this.ItemsView;

		internal virtual void Refresh(object parameter)
		{
		}
	}

	internal abstract class ResultItemsViewModel<T> : ResultItemsViewModel
	{
		protected T selectedItem;

		protected ResultItemsViewModel() : base()
        {
        }

        public T SelectedItem
		{
            set
            {
                // Going from null to null makes no call; any other change, compared by Equals,
                // invokes OnSelectedItemChanged with the old and new items.
                if (null != value ? !value.Equals(selectedItem) : null != selectedItem)
                {
                    T oldItem = selectedItem;
                    selectedItem = value;
					OnSelectedItemChanged(oldItem, selectedItem);
                }
            }
			get => selectedItem;
		}

		protected virtual void OnSelectedItemChanged(T oldItem, T newItem)
		{
		}
	}
}
