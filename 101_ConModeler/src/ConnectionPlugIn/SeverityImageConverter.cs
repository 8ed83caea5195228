/*
 * Maps an integer severity to an image pack URI: 1 and 2 each select their own file, and every
 * other value, including 0 or a negative number, falls through to a third. A shared instance is
 * created on the first read of Instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn
{
	[ValueConversion(typeof(int), typeof(System.Windows.Controls.Image))]
	public class SeverityImageConverter : IValueConverter
	{
		private static IValueConverter instance;
		public static IValueConverter Instance
		{
			get
			{
				return instance ?? (instance = new SeverityImageConverter());
			}
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Unboxing needs a boxed int: null throws NullReferenceException and any other type,
			// even long or short, throws InvalidCastException.
			var severity = (int)value;
			string uriImagePath = "pack://application:,,,/ConModeler;component/Images/";
			if (severity == 1)
			{
				return new Uri(uriImagePath + "onebit_34.png");
			}
			else if (severity == 2)
			{
				return new Uri(uriImagePath + "onebit_35.png");
			}
			else
			{
				return new Uri(uriImagePath + "onebit_36.png");
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
