// Stand-in for Telerik UI for WPF: the selection of a grid view is about to change; Cancel keeps it.
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.Windows.Controls
{
    public class SelectionChangingEventArgs : CancelEventArgs
    {
        public SelectionChangingEventArgs(IList<object> removedItems, IList<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }
}
