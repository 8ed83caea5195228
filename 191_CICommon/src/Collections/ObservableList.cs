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
