/*
 * One-way converter that shows a TypeDirection as its localized label for the main check, user,
 * second check or concrete structure direction. Any other member is displayed as its enum name via
 * ToString, and ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(TypeDirection), typeof(string))]
	public class TypeLayerDirectionConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			TypeDirection mainDirection = (TypeDirection)value;
			if (mainDirection == TypeDirection.MainCheckDir)
				return Resources.MainCheckDir;
			if (mainDirection == TypeDirection.UserDir)
				return Resources.UserDirection;
			if (mainDirection == TypeDirection.SecondCheckDir)
				return Resources.SecondCheckDir;
			if (mainDirection == TypeDirection.ConcreteStructDir)
				return Resources.ConcreteStructDir;
			// Unmapped directions fall back to the raw enum name rather than to an empty string.
			return mainDirection.ToString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

}
