// Stand-in for the Fluent ribbon library's ToggleButton: a WPF toggle button that keeps its header and icons.
using System.Windows;

namespace Fluent
{
    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public static readonly DependencyProperty HeaderProperty = RibbonProperties.HeaderProperty.AddOwner(typeof(ToggleButton));
        public static readonly DependencyProperty IconProperty = RibbonProperties.IconProperty.AddOwner(typeof(ToggleButton));
        public static readonly DependencyProperty LargeIconProperty = RibbonProperties.LargeIconProperty.AddOwner(typeof(ToggleButton));

        public object Header { get => this.GetValue(HeaderProperty); set => this.SetValue(HeaderProperty, value); }

        public object Icon { get => this.GetValue(IconProperty); set => this.SetValue(IconProperty, value); }

        public object LargeIcon { get => this.GetValue(LargeIconProperty); set => this.SetValue(LargeIconProperty, value); }
    }
}
