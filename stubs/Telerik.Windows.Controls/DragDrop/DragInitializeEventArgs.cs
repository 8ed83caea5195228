// Stand-in for Telerik UI for WPF: a drag is about to start; handlers fill the data and the visual.
using System.Windows;

namespace Telerik.Windows.DragDrop
{
    public class DragInitializeEventArgs : RadRoutedEventArgs
    {
        public DragInitializeEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }

        public object Data { get; set; }

        public object DragVisual { get; set; }

        public DragDropEffects AllowedEffects { get; set; } = DragDropEffects.All;

        public bool Cancel { get; set; }
    }
}
