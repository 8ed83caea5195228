using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace CI.Common.Collection
{
	/// <summary>
	/// An observable collection whose Clear reports the items it removes: its observers handle Add
	/// and Remove only, so a clear is told to them as the removal of all the items it held.
	/// </summary>
	public class RemoveAllObservableCollection<T> : ObservableCollection<T>
	{
		protected override void ClearItems()
		{
			List<T> removed = new List<T>(this);
			base.ClearItems();
			if (removed.Count > 0)
			{
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed));
			}
		}
	}
}
