// Stand-in for Telerik UI for WPF: a page or command of the ribbon's backstage. A left click raises
// Click; an item that is not selectable acts as a command and, where CloseOnClick, closes the backstage.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public class RadRibbonBackstageItem : TabItem
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            nameof(Click), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadRibbonBackstageItem));

        public event RoutedEventHandler Click
        {
            add => AddHandler(ClickEvent, value);
            remove => RemoveHandler(ClickEvent, value);
        }

        public bool IsDefault { get; set; }

        public bool IsSelectable { get; set; } = true;

        public bool CloseOnClick { get; set; } = true;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
            if (IsSelectable)
            {
                base.OnMouseLeftButtonDown(e);
                return;
            }
            e.Handled = true;
            if (CloseOnClick)
                (ItemsControl.ItemsControlFromItemContainer(this) as RadRibbonBackstage)?.Close();
        }
    }
}
