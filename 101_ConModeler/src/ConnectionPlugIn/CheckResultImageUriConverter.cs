/*
 * Maps a bool check result to a pack URI for an image in the assembly's Images folder: true gives
 * one file and false another. Any value that is not a bool, including null, returns null, and
 * converting back throws.
 */
using System;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn
{
	public class CheckResultImageUriConverter : IValueConverter
    {

		public CheckResultImageUriConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is bool)
			{
				bool valBool = (bool)value;

				string uriImagePath = "pack://application:,,,/ConModeler;component/Images/";
				if (valBool)
				{
					return new Uri(uriImagePath + "onebit_34.png");
				}
				else
				{
					return new Uri(uriImagePath + "onebit_35.png");
				}
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
