// Stand-in for Telerik UI for WPF: the routed events of a drag: its start, the drag over a target
// and the drop. DoDragDrop raises the start and runs WPF's drag; WPF's own drag-over and drop on an
// element that forwards them (see Forward) are raised again as this manager's events.
using System.Windows;

namespace Telerik.Windows.DragDrop
{
    public static class DragDropManager
    {
        public static readonly RoutedEvent DragInitializeEvent = EventManager.RegisterRoutedEvent(
            "DragInitialize", RoutingStrategy.Bubble, typeof(DragInitializeEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DragOverEvent = EventManager.RegisterRoutedEvent(
            "DragOver", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DropEvent = EventManager.RegisterRoutedEvent(
            "Drop", RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        /// <summary>Starts a drag from the element: its DragInitialize handlers give the data.</summary>
        internal static void DoDragDrop(UIElement source, object originalSource)
        {
            var init = new DragInitializeEventArgs(DragInitializeEvent, originalSource);
            source.RaiseEvent(init);
            if (init.Cancel || init.Data == null)
                return;
            System.Windows.DragDrop.DoDragDrop(source, init.Data, init.AllowedEffects);
        }

        /// <summary>Raises WPF's drag-over and drop on the element again as this manager's events.</summary>
        internal static void Forward(UIElement element)
        {
            element.AllowDrop = true;
            element.AddHandler(UIElement.DragOverEvent, new System.Windows.DragEventHandler((s, e) => Raise(DragOverEvent, e)), true);
            element.AddHandler(UIElement.DropEvent, new System.Windows.DragEventHandler((s, e) => Raise(DropEvent, e)), true);
        }

        private static void Raise(RoutedEvent routedEvent, System.Windows.DragEventArgs e)
        {
            if (e.OriginalSource is UIElement target)
            {
                var args = new DragEventArgs(routedEvent, target, e);
                target.RaiseEvent(args);
                e.Effects = args.Effects;
            }
        }
    }
}
