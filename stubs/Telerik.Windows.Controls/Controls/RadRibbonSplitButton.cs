// Stand-in for Telerik UI for WPF: a ribbon button with a drop-down part.
namespace Telerik.Windows.Controls
{
    public class RadRibbonSplitButton : RadRibbonDropDownButton
    {
    }
}
