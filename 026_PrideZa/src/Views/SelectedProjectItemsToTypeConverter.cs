/*
 * One-way value converter that maps a sequence of ProjectItem objects to their ConstModelItem
 * values and hands that array to SelectedItemsToTypeConverter.Instance, returning whatever that
 * converter gives back.
 */
namespace PrideZa.Views
{
    using CI.DataModel;
    using PrideZa.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    public class SelectedProjectItemsToTypeConverter : IValueConverter
    {
        #region Private data:
        private static IValueConverter instance;

        #endregion  Private data

        #region Constructors:

        public SelectedProjectItemsToTypeConverter()
        {
        }

        #endregion  Constructors

        /// <summary>
        /// Creates the shared instance on the first read and returns the stored object on later
        /// reads.
        /// </summary>
        public static IValueConverter Instance
        {
            get
            {
                IValueConverter localInstance = instance;
                return localInstance ?? (instance = new SelectedProjectItemsToTypeConverter());
            }
        }
        #region Methods:

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is IEnumerable<ProjectItem> projectItems)
            {
                // An empty sequence still goes on as an empty array, so the other converter
                // decides what no selection maps to.
                var items = projectItems.Select(i => i.ConstModelItem).ToArray();               
                return SelectedItemsToTypeConverter.Instance.Convert(items, targetType, parameter, culture);
            }

            // Any other input, including null, gives Binding.DoNothing, so the binding leaves its
            // target value unchanged.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A binding that tries to write back through this converter gets
            // NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion  Methods
    }
}
