// Stand-in for Telerik UI for WPF: a drag over or a drop, with the dragged data and the effects.
using System.Windows;

namespace Telerik.Windows.DragDrop
{
    public class DragEventArgs : RadRoutedEventArgs
    {
        private readonly System.Windows.DragEventArgs native;

        public DragEventArgs(RoutedEvent routedEvent, object source, System.Windows.DragEventArgs native) : base(routedEvent, source)
        {
            this.native = native;
            Data = native.Data;
            Effects = native.Effects;
        }

        public IDataObject Data { get; }

        public DragDropEffects Effects { get; set; }

        public Point GetPosition(IInputElement relativeTo) => native.GetPosition(relativeTo);
    }
}
