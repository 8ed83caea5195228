// Stand-in for Telerik UI for WPF: keeps the theme set for the application and for single elements.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public static class StyleManager
    {
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme", typeof(Theme), typeof(StyleManager), new PropertyMetadata(null));

        public static Theme ApplicationTheme { get; set; }

        public static Theme GetTheme(DependencyObject element) => (Theme)element.GetValue(ThemeProperty) ?? ApplicationTheme;

        public static void SetTheme(DependencyObject element, Theme value) => element.SetValue(ThemeProperty, value);
    }
}
