// Stand-in for Telerik UI for WPF: the details part of a grid view's row is being filled.
using System.Windows;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRowDetailsEventArgs : RadRoutedEventArgs
    {
        public GridViewRowDetailsEventArgs(GridViewRow row, FrameworkElement detailsElement)
        {
            Row = row;
            DetailsElement = detailsElement;
        }

        public GridViewRow Row { get; }

        public FrameworkElement DetailsElement { get; }
    }
}
