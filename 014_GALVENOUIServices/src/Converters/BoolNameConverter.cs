/*
 * Shows a bool as the localized True or False resource text; with the converter parameter
 * "OnlyTrue", false gives an empty string, so only true values display text.
 */
using System;
using System.Globalization;
using GALVENO.UI.Services.Properties;

namespace GALVENO.UI.Services.Converters
{
	[System.Windows.Data.ValueConversion( typeof( System.Boolean ), typeof( String ) )]
	public class BoolNameConverter : System.Windows.Data.IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter,
							   CultureInfo culture )
		{
			// The value is cast to bool, so a value of any other type throws here.
			if( (bool) value )
				return Resources.True;
			else
				if( parameter != null && parameter.Equals( "OnlyTrue" ) )
				return "";
			else
				return Resources.False;
		}

		public object ConvertBack( object value, Type targetType, object parameter,
								   CultureInfo culture )
		{
			throw new NotImplementedException();
		}
	}
}
