/*
 * Maps a bool to a pack URI under the assembly's Images folder. It uses the same true image as
 * CheckResultImageUriConverter but a different file for false. Non-bool input, including null,
 * returns null, and converting back throws.
 */
using System;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn
{
	public class CheckResultImageWarningConverter : IValueConverter
    {
		public CheckResultImageWarningConverter()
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
					return new Uri(uriImagePath + "onebit_36.png");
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
