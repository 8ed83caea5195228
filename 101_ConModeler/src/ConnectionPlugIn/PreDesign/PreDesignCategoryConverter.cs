/*
 * Gives the display text for a Category in bindings, taking the Shear, Flush and Extended text
 * from the Resource strings. Any value that is not a Category, including null, throws
 * NotSupportedException, and so does ConvertBack.
 */
using System;
using System.Windows.Data;
using ConModeler.Properties;
using SyneLin.Connections.PDesign;

namespace ConModeler.ConnectionPlugIn.PreDesign
{
    class PreDesignCategoryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Category f;
            if (value is Category)
            {
                f = (Category)value;
            }
            else
                throw new NotSupportedException();
            switch (f)
            {
                case Category.Shear:
                    return Resource.PreDesign_Shear;
                case Category.Flush:
                    return Resource.PreDesign_Flush;
                case Category.Extended:
                    return Resource.PreDesign_Extended;
                default:
                    // Categories without a resource string, such as Indeterminate, show their enum
                    // name in angle brackets, e.g. "<Indeterminate>".
                    return string.Format("<{0}>", f);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
