/*
 * Formats two bound values into one label: the first must be a boxed int, the second a string, and
 * for 3 and "Name" the result is "[3] Name". Any other count of values, or a null in either slot,
 * yields null. The converter is one-way only, and Instance shares a single lazily created object.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Windows.Data;
using System.Globalization;

namespace PrideZa.SMember.Views.Materials
{
    public class CrossSectionNameConverter : IMultiValueConverter
    {
        private static IMultiValueConverter instance;

        public CrossSectionNameConverter()
        {
        }

        public static IMultiValueConverter Instance
        {
            get
            {
                // The first read creates the converter and later reads return that same object.
                return (instance ?? (instance = new CrossSectionNameConverter()));
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
            {
                return null;
            }

            var crossSectionSizeName = values[0];
            var crossSectionName = (string)values[1];

            if (crossSectionSizeName != null && crossSectionName != null)
            {
                // The unbox accepts only a boxed int; a second value that is not a string already
                // fails at the string cast above.
                return $"[{(int)crossSectionSizeName}] {crossSectionName}";
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
