// Stand-in for Telerik UI for WPF: the title and description of the tip shown for a ribbon control,
// kept on the control.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public static class ScreenTip
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.RegisterAttached(
            "Title", typeof(string), typeof(ScreenTip), new PropertyMetadata(null));

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.RegisterAttached(
            "Description", typeof(string), typeof(ScreenTip), new PropertyMetadata(null));

        public static string GetTitle(DependencyObject element) => (string)element.GetValue(TitleProperty);

        public static void SetTitle(DependencyObject element, string value) => element.SetValue(TitleProperty, value);

        public static string GetDescription(DependencyObject element) => (string)element.GetValue(DescriptionProperty);

        public static void SetDescription(DependencyObject element, string value) => element.SetValue(DescriptionProperty, value);
    }
}
