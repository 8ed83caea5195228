/*
 * One-way converter from a bool to the prestressing label: true shows the post-tensioned text and
 * false the pre-tensioned text. A null value makes the unboxing throw, and ConvertBack is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(bool), typeof(string))]
	public class TypePrestressingConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var isPostensitioned = (bool)value;
			return (isPostensitioned) ? Resources.PostTensioned : Resources.PreTensioned;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
