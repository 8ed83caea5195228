// Stand-in for Telerik UI for WPF: handles a routed event of the controls.
namespace Telerik.Windows
{
    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);
}
