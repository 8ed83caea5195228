/*
 * One-way binding converter that shows the NoSymbol resource text in place of a value whose text
 * is "-" and passes every other value through unchanged.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;

namespace SyneLin.WsBase.Settings
{
	public class NoSymbolConverter : IValueConverter
	{
		public NoSymbolConverter()
		{
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The match is on the exact ToString text, so "-" is replaced but " - " or "--" is
			// not.
			if (value.ToString() == "-")
				return Properties.Resources.NoSymbol;

			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
