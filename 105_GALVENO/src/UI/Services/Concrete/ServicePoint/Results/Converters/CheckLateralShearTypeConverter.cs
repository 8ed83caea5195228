/*
 * Formats lateral shear details for display, with the parameter choosing the mode: "Id" shows a
 * positive integer as text, and "Type" maps a LateralShearType to a localized Compressed or
 * Tensioned label.
 */
using System;
using System.Windows.Data;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(GALVENO.Services.Concrete.ServicePoint.Calculations.DetailingType), typeof(string))]
	public class CheckLateralShearTypeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (parameter.Equals("Id"))
			{
				// A zero or negative id is hidden: because the parameter is "Id", the Type test
				// fails as well, and the method ends at the empty string.
				if ((int)value > 0)
					return value.ToString();
			}
			if (parameter.Equals("Type"))
			{
				LateralShearType type = (LateralShearType)value;
				if (type == LateralShearType.Compressed)
				{
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Compressed;
				}
				if (type == LateralShearType.Tensioned)
				{
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Tensioned;
				}
			}
			return "";
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
