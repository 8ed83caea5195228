// Stand-in for Telerik UI for WPF: keeps the theme set for the application's controls.
namespace Telerik.Windows.Controls
{
    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }
}
