// Stand-in for Telerik UI for WPF: the events of a grid view's rows, cells, editing and clipboard.
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class GridViewClipboardEventArgs : RadRoutedEventArgs
    {
    }

    public class GridViewCellClipboardEventArgs : CancelEventArgs
    {
        public GridViewCellClipboardEventArgs(GridViewCellInfo cell, object value)
        {
            Cell = cell;
            Value = value;
        }

        public GridViewCellInfo Cell { get; }

        public object Value { get; set; }
    }

    public class GridViewCurrentCellChangedEventArgs : RadRoutedEventArgs
    {
        public GridViewCurrentCellChangedEventArgs(GridViewCell oldCell, GridViewCell newCell)
        {
            OldCell = oldCell;
            NewCell = newCell;
        }

        public GridViewCell OldCell { get; }

        public GridViewCell NewCell { get; }
    }

    public class GridViewDeletingEventArgs : RadRoutedEventArgs
    {
        public GridViewDeletingEventArgs(IEnumerable<object> items) { Items = items; }

        public IEnumerable<object> Items { get; }

        public bool Cancel { get; set; }
    }

    public class GridViewDeletedEventArgs : RadRoutedEventArgs
    {
        public GridViewDeletedEventArgs(IEnumerable<object> items) { Items = items; }

        public IEnumerable<object> Items { get; }
    }

    public class GridViewSelectedCellsChangedEventArgs : RadRoutedEventArgs
    {
        public GridViewSelectedCellsChangedEventArgs(IList<GridViewCellInfo> addedCells, IList<GridViewCellInfo> removedCells)
        {
            AddedCells = addedCells;
            RemovedCells = removedCells;
        }

        public IList<GridViewCellInfo> AddedCells { get; }

        public IList<GridViewCellInfo> RemovedCells { get; }
    }

    public class GridViewCellEditEndedEventArgs : RadRoutedEventArgs
    {
        public GridViewCellEditEndedEventArgs(GridViewCell cell) { Cell = cell; }

        public GridViewCell Cell { get; }
    }

    public class GridViewBeginningEditRoutedEventArgs : RadRoutedEventArgs
    {
        public GridViewBeginningEditRoutedEventArgs(GridViewCell cell) { Cell = cell; }

        public GridViewCell Cell { get; }

        public GridViewRow Row => Cell?.ParentRow;

        public bool? Cancel { get; set; }
    }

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
