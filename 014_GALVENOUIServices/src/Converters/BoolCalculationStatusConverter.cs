/*
 * Maps a CalculationStatus to a Boolean for WPF bindings: Finished becomes false and every other
 * status true, and any target type other than Boolean throws InvalidOperationException.
 */
using System;
using System.Windows;
using System.Globalization;
using GALVENO.ServiceTypes.CalculationControl;

namespace GALVENO.UI.Services.Converters
{
	[System.Windows.Data.ValueConversion(typeof(CalculationStatus), typeof(Boolean))]
	public class BoolCalculationStatusConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, Type targetType,object parameter, 
			CultureInfo culture)
		{
			if (targetType != typeof(Boolean))
				throw new InvalidOperationException("The target must be a System.Windows.Visibility");
			return (CalculationStatus)value == CalculationStatus.Finished ? false : true;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			CultureInfo culture)
		{
			// Only source-to-target conversion exists; a binding that writes back throws
			// NotSupportedException.
			throw new NotSupportedException();
		}

	}
}
