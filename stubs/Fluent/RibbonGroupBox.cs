// Stand-in for the Fluent ribbon library's RibbonGroupBox: a WPF items control with a header.
using System.Windows;
using System.Windows.Controls;

namespace Fluent
{
    public class RibbonGroupBox : ItemsControl
    {
        public static readonly DependencyProperty HeaderProperty = RibbonProperties.HeaderProperty.AddOwner(typeof(RibbonGroupBox));

        public object Header { get => this.GetValue(HeaderProperty); set => this.SetValue(HeaderProperty, value); }
    }
}
