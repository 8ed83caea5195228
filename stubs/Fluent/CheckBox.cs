// Stand-in for the Fluent ribbon library's CheckBox: a WPF check box that keeps its header.
using System.Windows;

namespace Fluent
{
    public class CheckBox : System.Windows.Controls.CheckBox
    {
        public static readonly DependencyProperty HeaderProperty = RibbonProperties.HeaderProperty.AddOwner(typeof(CheckBox));

        public object Header { get => this.GetValue(HeaderProperty); set => this.SetValue(HeaderProperty, value); }
    }
}
