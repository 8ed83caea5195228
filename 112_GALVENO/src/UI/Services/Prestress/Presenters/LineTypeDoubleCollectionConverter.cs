/*
 * One-way WPF converter that turns a LineType value into a dash-pattern DoubleCollection for
 * bindings.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress.Presenters
{
	/// <summary>
	/// Converter from <code>LineType</code> enumeration value to .Net <code>DoubleCollection</code>.
	/// </summary>
	[ValueConversion(typeof(GALVENO.UI.Common.LineType), typeof(DoubleCollection))]
	public class LineTypeDoubleCollectionConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The pattern is requested for a width of 1. When it comes back null, the converter
			// returns null rather than an empty collection.
			var result = GALVENO.UI.Common.PenPresentation.GetPattern((LineType)value, 1);

			if (result != null)
			{
				return new DoubleCollection(result);
			}

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// UnsetValue tells the binding that no value comes back, instead of throwing.
			return DependencyProperty.UnsetValue;
		}
	}
}
