using System;
using System.Globalization;
using System.Windows.Data;


namespace GALVENO.UI.Concrete.ServicePoint.Presenters.ResultsPresentations.Converters
{
	/// <summary>
	/// Formats a double to two decimals, shows "-" for NaN and returns a fixed exponent suffix when
	/// the parameter asks for the sign only.
	/// </summary>
	public class NDashConverter : IValueConverter
	{

		public NDashConverter()
		{
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{            
            if (value == null)
                return null;

            // The unboxing cast needs a boxed double. Any other boxed type throws here.
            double num = (double) value;
            // The parameter is checked before NaN, so a sign request returns the suffix even for
            // NaN values. A null parameter skips this check.
            if (parameter != null && (parameter.ToString() == "signOnly" || parameter.ToString() == "htmlSign"))
                return "*10e6";

			// double.Equals treats NaN as equal to NaN, unlike ==, so NaN values do reach this
			// branch.
			if (num.Equals(double.NaN))
				return "-";

			// The culture decides the decimal separator, so 1234.5 becomes "1234.50" or "1234,50".
			return num.ToString("F2", culture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new Exception("Not implemented");
		}

		#endregion
	}
}
