/*
 * Shows the check-result names for a set of selected project items. It maps each ProjectItem to
 * its Model and hands the array to the shared CheckResultNamesConverter, passing the same target
 * type, parameter and culture through.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using PrideZa.ViewModels;
using PrideZa.Plugin.Converters;

namespace PrideZa.Views
{
    /// <summary>
    /// Converter that converts list of ProjectItem to names of check results.
    /// </summary>
    public class SelectedProjectItemsToNameConverter : IValueConverter
    {
        private static IValueConverter instance;

        public static IValueConverter Instance => instance ?? (instance = new SelectedProjectItemsToNameConverter());

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is System.Collections.Generic.IEnumerable<ProjectItem> projectItems)
            {
                // An empty sequence still reaches the names converter, as an empty array.
                var modelItems = projectItems.Select(i => i.Model).ToArray();
                return CheckResultNamesConverter.Instance.Convert(modelItems, targetType, parameter, culture);
            }

            // Any value that is not a ProjectItem sequence leaves the target unchanged.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
