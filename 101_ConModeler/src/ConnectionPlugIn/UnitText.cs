using System;
using System.Globalization;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A value of a property-grid row as text in the row's unit, and back (the rows of numbers and points).
	/// </summary>
	internal static class UnitText
	{
		public static string ToText(double v, IUnitData unit)
		{
			return unit != null ? ToUnitText(v, unit) : v.ToString("G8", CultureInfo.CurrentCulture);
		}

		public static double FromText(string text, IUnitData unit)
		{
			return unit != null ? FromUnitText(text.Trim(), unit) : Convert.ToDouble(text.Trim(), CultureInfo.CurrentCulture);
		}

		// The unit's converter is a WPF value converter: it is named only in these two, so a row
		// without a unit never loads it.
		private static string ToUnitText(double v, IUnitData unit)
		{
			return (string)unit.Converter.Convert(v, typeof(string), null, null);
		}

		private static double FromUnitText(string text, IUnitData unit)
		{
			object ob = unit.Converter.ConvertBack(text, typeof(double), "NoFormat", null);

			// Text that is no length comes back as DependencyProperty.UnsetValue.
			if (!(ob is double))
			{
				throw new FormatException();
			}

			return (double)ob;
		}
	}
}
