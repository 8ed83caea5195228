// Stand-in for Telerik UI for WPF: the size at which a ribbon button is shown.
namespace Telerik.Windows.Controls.RibbonView
{
    public enum ButtonSize
    {
        Small,
        Medium,
        Large,
    }
}
