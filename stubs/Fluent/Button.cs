// Stand-in for the Fluent ribbon library's Button: a WPF button that keeps its header, icons and size.
using System.Windows;

namespace Fluent
{
    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty HeaderProperty = RibbonProperties.HeaderProperty.AddOwner(typeof(Button));
        public static readonly DependencyProperty IconProperty = RibbonProperties.IconProperty.AddOwner(typeof(Button));
        public static readonly DependencyProperty LargeIconProperty = RibbonProperties.LargeIconProperty.AddOwner(typeof(Button));
        public static readonly DependencyProperty SizeDefinitionProperty = RibbonProperties.SizeDefinitionProperty.AddOwner(typeof(Button));

        public object Header { get => this.GetValue(HeaderProperty); set => this.SetValue(HeaderProperty, value); }

        public object Icon { get => this.GetValue(IconProperty); set => this.SetValue(IconProperty, value); }

        public object LargeIcon { get => this.GetValue(LargeIconProperty); set => this.SetValue(LargeIconProperty, value); }

        public string SizeDefinition { get => (string)this.GetValue(SizeDefinitionProperty); set => this.SetValue(SizeDefinitionProperty, value); }
    }
}
