using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Collections.CI.Common
{
	/// <summary>
	/// A list that tells of its changes (an observable collection) and takes several items at once.
	/// </summary>
	public class ObservableList<T> : ObservableCollection<T>
	{
		public ObservableList()
		{
		}

		public ObservableList(IEnumerable<T> items)
			: base(items)
		{
		}

		/// <summary>Tells of a change of the list's own properties (Count, the indexer), as the collection's protected event does.</summary>
		public new event ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			add { base.PropertyChanged += value; }
			remove { base.PropertyChanged -= value; }
		}

		/// <summary>Adds the items at the end, in their order, each with its own notice.</summary>
		public void AddRange(IEnumerable<T> items)
		{
			foreach (T item in items)
			{
				Add(item);
			}
		}
	}
}
