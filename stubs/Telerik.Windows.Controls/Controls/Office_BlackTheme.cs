// Stand-in for Telerik UI for WPF: the Office Black theme.
namespace Telerik.Windows.Controls
{
    public class Office_BlackTheme : Theme
    {
    }
}
