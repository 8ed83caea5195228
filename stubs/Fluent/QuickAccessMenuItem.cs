// Stand-in for the Fluent ribbon library's QuickAccessMenuItem: a checkable menu item naming the control it puts on the quick access toolbar.
using System.Windows;

namespace Fluent
{
    public class QuickAccessMenuItem : System.Windows.Controls.MenuItem
    {
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register(nameof(Target), typeof(UIElement), typeof(QuickAccessMenuItem), new FrameworkPropertyMetadata(null));

        public QuickAccessMenuItem()
        {
            this.IsCheckable = true;
        }

        public UIElement Target { get => (UIElement)this.GetValue(TargetProperty); set => this.SetValue(TargetProperty, value); }
    }
}
