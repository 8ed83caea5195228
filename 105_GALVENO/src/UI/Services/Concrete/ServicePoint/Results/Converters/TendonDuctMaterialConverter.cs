/*
 * Maps a tendon duct material to its localized name; values other than Metal and Plastic give an
 * empty string.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(MaterialDuct), typeof(string))]
	public class TendonDuctMaterialConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The unboxing cast throws on null and on a boxed value of another type.
			switch ((MaterialDuct)value)
			{
				case MaterialDuct.Metal:
					return UI.Concrete.ServicePoint.Properties.Resources.TendonDuctMatMetal;
				case MaterialDuct.Plastic:
					return UI.Concrete.ServicePoint.Properties.Resources.TendonDuctMatPlastic;
				// Any member other than Metal or Plastic shows as an empty string.
				default:
					return "";
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
