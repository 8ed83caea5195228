// Stand-in for Telerik UI for WPF: the Office 2016 theme; its colours are on Office2016Palette.
namespace Telerik.Windows.Controls
{
    public class Office2016Theme : Theme
    {
    }
}
