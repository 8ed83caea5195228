// Stand-in for the Fluent ribbon library's QuickAccessMenuItem: a menu item that names the control it puts on the quick access bar.
using System.Windows;

namespace Fluent
{
    public class QuickAccessMenuItem : System.Windows.Controls.MenuItem
    {
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register(nameof(Target), typeof(System.Windows.Controls.Control), typeof(QuickAccessMenuItem), new FrameworkPropertyMetadata(null));

        public System.Windows.Controls.Control Target { get => (System.Windows.Controls.Control)this.GetValue(TargetProperty); set => this.SetValue(TargetProperty, value); }
    }
}
