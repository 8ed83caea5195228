/*
 * Turns a bound bool into one of two localized resource strings for a show-or-hide label: false
 * gives the hidden text and true the shown text. Non-bool input leaves the target unchanged, and
 * converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PrideZa.Views
{
    internal class ProjectWithoutItemsTextConverter : IValueConverter
    {
        private static IValueConverter instance;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static IValueConverter Instance => instance ?? (instance = new ProjectWithoutItemsTextConverter());
                
        /// <summary>
        /// Actualy textual converter that adds 2-3 words to the command, labelizing it for user.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                bool toggle = (bool)value;
                if (!toggle) return Properties.Resources.ProjectWithoutItemsHiddenText;
                return Properties.Resources.ProjectWithoutItemsShownText;
            }
            else return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }



    }
}
