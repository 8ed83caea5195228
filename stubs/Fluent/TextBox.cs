// Stand-in for the Fluent ribbon library's TextBox: a WPF text box that keeps its header.
using System.Windows;

namespace Fluent
{
    public class TextBox : System.Windows.Controls.TextBox
    {
        public static readonly DependencyProperty HeaderProperty = RibbonProperties.HeaderProperty.AddOwner(typeof(TextBox));

        public object Header { get => this.GetValue(HeaderProperty); set => this.SetValue(HeaderProperty, value); }
    }
}
