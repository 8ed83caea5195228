// Stand-in for Telerik UI for WPF: handles a selection change of a tab control or a ribbon.
namespace Telerik.Windows.Controls
{
    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);
}
