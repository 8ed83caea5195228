// Stand-in for the Fluent ribbon library's DropDownButton: a header with icons over a list of items.
using System.Windows;
using System.Windows.Controls;

namespace Fluent
{
    public class DropDownButton : HeaderedItemsControl
    {
        public static readonly DependencyProperty IconProperty = RibbonProperties.IconProperty.AddOwner(typeof(DropDownButton));
        public static readonly DependencyProperty LargeIconProperty = RibbonProperties.LargeIconProperty.AddOwner(typeof(DropDownButton));

        public object Icon { get => this.GetValue(IconProperty); set => this.SetValue(IconProperty, value); }

        public object LargeIcon { get => this.GetValue(LargeIconProperty); set => this.SetValue(LargeIconProperty, value); }
    }
}
