/*
 * One-way converter that labels a LayerResultType with the localized Upper or Lower text and shows
 * any other member as its enum name; ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(LayerResultType), typeof(string))]
	public class TypeSurfaceConvertor : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null or non-LayerResultType value makes this unboxing throw.
			var type = (LayerResultType)value;
			if (type == LayerResultType.Upper)
				return Resources.Upper;
			if (type == LayerResultType.Lower)
				return Resources.Lower;
			return type.ToString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
