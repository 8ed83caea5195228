using System;
using System.Windows.Data;

namespace ConModeler.Eyeshot
{
    /// <summary>
    /// This converter converts the name of an nameable item to its maximum length (MaxNameLength). 
    /// If the name is longer than MaxNameLength, it is truncated and the last 3 characters are replaced with "...". 
    /// The ConvertBack method returns a non-empty value unchanged and does nothing for an empty one.
    /// </summary>
    public class NameValidatorConverter : IValueConverter
    {
        private const int MaxNameLength = 20;

        /// <summary>
        /// Names longer than 20 characters become their first 17 characters plus "...", which is 20
        /// in total. With the "tooltip" parameter, the full name is returned only when it would be
        /// cut, otherwise null so no tooltip appears. value must be a string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            string name = value as string;

            string convertParameter = parameter as string;
            if (convertParameter != null && convertParameter == "tooltip")
            {
                if (name.Length <= MaxNameLength)
                {
                    return null;
                }
                else
                {
                    return name;
                }
            }

            if (name.Length > MaxNameLength)
            {
                name = name.Substring(0, MaxNameLength - 3) + "...";
            }
            return name;
        }

        /// <summary>
        /// A null or empty edit pushes nothing back, so the source keeps its previous name.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(value as string))
            {
                return value;
            }
            return Binding.DoNothing;
        }
    }
}
