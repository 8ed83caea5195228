/*
 * Turns an integer count into Visibility for one-way bindings: counts above zero are Visible and
 * all others Collapsed. Because it is also a markup extension, XAML can use it directly, and it
 * always hands back one shared, lazily created instance.
 */
namespace PrideZa.SMember.Views.Structure
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class CountVisibilityConverter : MarkupExtension, IValueConverter
    {
        private static IValueConverter instance;

        public static IValueConverter Instance
        {
            get
            {
                return instance ?? (instance = new CountVisibilityConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int, or the cast throws; for example, 3 gives Visible,
            // while 0 and -1 give Collapsed.
            return (int)value > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Instance;
        }
    }
}
