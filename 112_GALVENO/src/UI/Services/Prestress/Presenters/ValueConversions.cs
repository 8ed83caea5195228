/*
 * One-way WPF converters that turn a material reference and the horizontal and vertical
 * distance-origin enums into display text, using resource strings for the enum cases. Each returns
 * an empty string for null input. The enum converters also return an empty string for values
 * outside their three handled cases. Each throws if a binding tries to convert back.
 */
using System;
using System.Windows.Data;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.UI.Services.Prestress.Presenters
{
	/// <summary>
	/// Converter from material reference to its text.
	/// </summary>
	[ValueConversion(typeof(IMaterial), typeof(string))]
	public class MaterialNameConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
		System.Globalization.CultureInfo culture)
		{

			// A direct cast rather than "as", so a non-null value of another type throws
			// InvalidCastException, while null reaches the empty-string branch.
			var material = (IMaterial)value;
			if (material != null)
			{
				// The material name passes through the report tools' special-character encoding
				// before it is shown.
				return PrideZa.ReportTools.ProtocolHelpers.EncodeSpecialCharacters(material.Name);
			}
			else
			{
				return "";
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Converter from <code>HorizontalDistanceFrom</code> enumeration value to its text.
	/// </summary>
	[ValueConversion(typeof(HorizontalDistanceFrom), typeof(string))]
	public class HorizontalDistanceFromConverter : IValueConverter
	{
		public HorizontalDistanceFromConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter,
		System.Globalization.CultureInfo culture)
		{
			if (value != null)
			{
				// Centre maps to the same resource string in both enum converters. Any value other
				// than Left, Right or Centre falls out of the switch and yields the empty string
				// below.
				switch ((HorizontalDistanceFrom)value)
				{
					case HorizontalDistanceFrom.Left:
						return Properties.Resources.Left;
					case HorizontalDistanceFrom.Right:
						return Properties.Resources.Right;
					case HorizontalDistanceFrom.Centre:
						return Properties.Resources.Centre;
				}

			}

			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Converter from <code>VerticalDistanceFrom</code> enumeration value to its text.
	/// </summary>
	[ValueConversion(typeof(VerticalDistanceFrom), typeof(string))]
	public class VerticalDistanceFromConverter : IValueConverter
	{
		public VerticalDistanceFromConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter,
		System.Globalization.CultureInfo culture)
		{
			if (value != null)
			{
				// Same scheme as the horizontal converter, with Bottom and Top in place of Left
				// and Right.
				switch ((VerticalDistanceFrom)value)
				{
					case VerticalDistanceFrom.Bottom:
						return Properties.Resources.Bottom;
					case VerticalDistanceFrom.Top:
						return Properties.Resources.Top;
					case VerticalDistanceFrom.Centre:
						return Properties.Resources.Centre;
				}

			}
			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
