using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CI.DataModel
{
	/// <summary>
	/// Keeps an observer's handlers on a collection of model items (a container or an observable
	/// collection) and on each item in it: the collection's changes go to one handler, each item's
	/// property changes to another, and items that come or go get or lose the item handler.
	/// </summary>
	public static class ObservableItemsTools
	{
		/// <summary>
		/// Puts the handlers on the collection and on each item it holds now.
		/// </summary>
		public static void RegisterContainerObservers(INotifyCollectionChanged container, NotifyCollectionChangedEventHandler onCollectionChanged, PropertyChangedEventHandler onItemChanged)
		{
			if (container == null)
			{
				return;
			}

			container.CollectionChanged -= onCollectionChanged;
			container.CollectionChanged += onCollectionChanged;
			foreach (object item in (IEnumerable)container)
			{
				if (item is INotifyPropertyChanged observed)
				{
					observed.PropertyChanged -= onItemChanged;
					observed.PropertyChanged += onItemChanged;
				}
			}
		}

		/// <summary>
		/// Takes the handlers off the collection and off each item it holds.
		/// </summary>
		public static void DetachedContainerObservers(INotifyCollectionChanged container, NotifyCollectionChangedEventHandler onCollectionChanged, PropertyChangedEventHandler onItemChanged)
		{
			if (container == null)
			{
				return;
			}

			container.CollectionChanged -= onCollectionChanged;
			foreach (object item in (IEnumerable)container)
			{
				if (item is INotifyPropertyChanged observed)
				{
					observed.PropertyChanged -= onItemChanged;
				}
			}
		}

		/// <summary>
		/// Follows a change of the collection (the sender): the added items get the item handler,
		/// the removed ones lose it; on a reset, whose items the event does not name, the items the
		/// collection holds now get it.
		/// </summary>
		public static void RegisterObservers(object sender, NotifyCollectionChangedEventArgs e, PropertyChangedEventHandler onItemChanged)
		{
			if (e.OldItems != null)
			{
				foreach (object item in e.OldItems)
				{
					if (item is INotifyPropertyChanged observed)
					{
						observed.PropertyChanged -= onItemChanged;
					}
				}
			}

			IEnumerable added = e.Action == NotifyCollectionChangedAction.Reset ? sender as IEnumerable : e.NewItems;
			if (added == null)
			{
				return;
			}

			foreach (object item in added)
			{
				if (item is INotifyPropertyChanged observed)
				{
					observed.PropertyChanged -= onItemChanged;
					observed.PropertyChanged += onItemChanged;
				}
			}
		}

		/// <summary>
		/// Moves the handler from the observed value to the new one and keeps the new one in the field.
		/// </summary>
		public static void SetNewObservedValue<T>(T newValue, ref T observedValue, PropertyChangedEventHandler onValueChanged) where T : class
		{
			if (observedValue is INotifyPropertyChanged oldObserved)
			{
				oldObserved.PropertyChanged -= onValueChanged;
			}

			observedValue = newValue;
			if (newValue is INotifyPropertyChanged newObserved)
			{
				newObserved.PropertyChanged -= onValueChanged;
				newObserved.PropertyChanged += onValueChanged;
			}
		}

		/// <summary>
		/// Takes the handler off the observed value.
		/// </summary>
		public static void DetachObservedValue(object observedValue, PropertyChangedEventHandler onValueChanged)
		{
			if (observedValue is INotifyPropertyChanged observed)
			{
				observed.PropertyChanged -= onValueChanged;
			}
		}
	}
}
