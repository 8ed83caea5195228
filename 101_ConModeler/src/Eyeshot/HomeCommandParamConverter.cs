using System;
using System.Windows.Data;

namespace ConModeler.Eyeshot
{
    /// <summary>
    /// MultiValueConverter to convert multiple values to command parameter of ViewComandItem for SetHomeView 
    /// </summary>
    public class HomeCommandParamConverter : IMultiValueConverter
    {
        /// <summary>
        /// values must hold at least two entries. Non-bool entries fall back to unchecked and
        /// physical-visible. When checked with parameter "DefaultHomeView" and physical members
        /// hidden, the result is "DefaultHomeView_FALSE". When unchecked, the result is always
        /// "SetViewToHome".
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value[0] is boolean - IsChecked
            bool isChecked = values[0] is bool ? (bool)values[0] : false;
            // value[1] is boolean - IsPhysicalMemberVisible
            bool isPhysicalVisible = values[1] is bool ? (bool)values[1] : true;
            if (isChecked)
            {
                // returns string formated: "<OriginalCommandParameter>_<isPhysicalVisibleParameter>" - example "DefaultHomeView_TRUE"
                return parameter.ToString() + "_" + (isPhysicalVisible ? "TRUE" : "FALSE");

            }
            return "SetViewToHome";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
