// Stand-in for Telerik UI for WPF: a theme that StyleManager hands to the controls (it draws nothing here).
namespace Telerik.Windows.Controls
{
    public abstract class Theme
    {
    }
}
