// Stand-in for Telerik UI for WPF: the start or end of editing a tree item's header.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadTreeViewItemEditedEventArgs : RadRoutedEventArgs
    {
        public RadTreeViewItemEditedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }
}
