// Stand-in for Telerik UI for WPF: a combo box on a ribbon.
namespace Telerik.Windows.Controls
{
    public class RadRibbonComboBox : RadComboBox
    {
    }
}
