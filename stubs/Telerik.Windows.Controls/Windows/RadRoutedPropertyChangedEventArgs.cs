// Stand-in for Telerik UI for WPF: a routed event that carries a property's old and new value.
using System.Windows;

namespace Telerik.Windows
{
    public class RadRoutedPropertyChangedEventArgs<T> : RadRoutedEventArgs
    {
        public RadRoutedPropertyChangedEventArgs(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }

        public RadRoutedPropertyChangedEventArgs(T oldValue, T newValue, RoutedEvent routedEvent) : base(routedEvent)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }
}
