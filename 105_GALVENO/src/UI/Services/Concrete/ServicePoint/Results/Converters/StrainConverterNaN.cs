/*
 * Formats strain values through a CI StrainConverter but shows a dash for NaN. It returns null for
 * null or string input, and it hands ConvertBack straight to the same inner converter.
 */
using System;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	/// <summary>
	///		Converter wich converts from double value to string dash if NaN.
	/// </summary>
	public class StrainConverterNaN : IValueConverter
	{
		/// <summary>
		/// A single inner converter is created in the constructor and reused for every call.
		/// </summary>
		private CI.Common.UnitConverters.StrainConverter converter;

		///<inheritdoc/>
		public StrainConverterNaN()
		{
			converter = new CI.Common.UnitConverters.StrainConverter();
		}

		///<inheritdoc/>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null and strings return null before the double cast, so they never reach the inner
			// converter.
			if (value == null || value is string)
				return null;

			// The value must be a boxed double; a boxed int, for example, throws
			// InvalidCastException here.
			double d = (double)value;
			if (double.IsNaN(d))
				return "-";
			else
				return converter.Convert(value, targetType, parameter, culture);
		}


		///<inheritdoc/>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Back conversion is delegated unchanged, so the dash shown for NaN gets no special
			// handling on the way back.
			return converter.ConvertBack(value, targetType, parameter, culture);
		}
	}
}
