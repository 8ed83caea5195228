/*
 * Maps a check-result context to the visibility of its result image for WPF binding: the five
 * concrete-block and baseplate contexts give Hidden, and any other context or non-context value
 * gives Visible. A single lazily created instance is exposed for reuse.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn
{
    public class CheckResultImageVisibilityConverter : IValueConverter
    {
        private static IValueConverter instance;

        public static IValueConverter Instance
        {
            get
            {
                return instance ?? (instance = new CheckResultImageVisibilityConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values of any other type, including null, fall through to Visible.
            if (value is SummaryCheckResData.Context)
            {
                SummaryCheckResData.Context status = (SummaryCheckResData.Context)value;
                if (status == SummaryCheckResData.Context.Concrete_block
                    || status == SummaryCheckResData.Context.Baseplate
                    || status == SummaryCheckResData.Context.Concrete_block_colouring
                    || status == SummaryCheckResData.Context.Baseplate_in_bending
                    || status == SummaryCheckResData.Context.Baseplate_Shear)
                {
                    // Hidden rather than Collapsed, so the image keeps its layout space.
                    return System.Windows.Visibility.Hidden;
                }
            }

            return System.Windows.Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
