using System;
using System.Globalization;
using System.Windows.Data;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: converts a value through a unit converter.</summary>
	internal static class DiskOptions
	{
		internal static object UpdateDirectory(IValueConverter converter, object value, Type targetType, string parameter, CultureInfo culture)
		{
			return converter.Convert(value, targetType, parameter, culture);
		}
	}
}
