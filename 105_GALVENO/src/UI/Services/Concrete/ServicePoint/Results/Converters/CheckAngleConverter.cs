/*
 * Builds a display label for a nullable angle: a localized check-angle caption, " : ", the angle
 * run through AngleConverter, then the result of converting the constant 1 with the "signOnly"
 * parameter appended directly. A null angle yields an empty string; converting back is not
 * supported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Point = System.Windows.Point;
using CI.Common.UnitConverters;


namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(Nullable<double>), typeof(string))]
	public class CheckAngleConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Unboxing accepts both a boxed double and null, so a missing angle reaches the
			// HasValue test instead of throwing here.
			Nullable<double> angleRad = (Nullable<double>)value;

			if (angleRad.HasValue)
			{
				double angle = (double)angleRad;
				AngleConverter converter = new AngleConverter();

					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CheckAngle + " : " + (string)converter.Convert(angle, typeof(double), null, null) + (string)converter.Convert(1d, typeof(string), "signOnly", null);
			}
			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
