using System;
using System.Globalization;
using System.Windows.Data;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value in the SI base unit into the unit chosen for the kind of quantity given by
	/// <see cref="Key"/> (a plain number unless a derived converter sets it), and back. Convert
	/// gives the sign of the unit for the parameter "signOnly" or "unit" (HTML for "htmlSign"), and else the
	/// number in that unit as text with the decimals chosen, whatever the target type (unrounded
	/// for a parameter ending in "NoFormat": "NoFormat", "defaultNoFormat"; the number itself for
	/// the parameter "double"); ConvertBack gives the number in the base unit
	/// (<see cref="System.Windows.DependencyProperty.UnsetValue"/> for a text that is no number, as the editors read it).
	/// </summary>
	public class StraightConverter : IUnitConverter
	{
		/// <summary>Initializes a new instance of the <see cref="StraightConverter"/> class for plain numbers.</summary>
		public StraightConverter()
			: this(UnitsEnum.NoUnit)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="StraightConverter"/> class.</summary>
		protected StraightConverter(UnitsEnum key)
		{
			this.Key = key;
		}

		/// <summary>Gets or sets the kind of quantity.</summary>
		public UnitsEnum Key { get; set; }

		private IUnitsDataItem Data => UnitDataControler.Instance.UnitDataObject(this.Key);

		/// <inheritdoc/>
		public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var data = this.Data;
			switch (parameter as string)
			{
				case "signOnly":
				case "unit":
					return data.SelectedUnit.Sign;
				case "htmlSign":
					return ToHtml(data.SelectedUnit.Sign);
			}

			if (!TryGetDouble(value, culture, out double number))
			{
				return value;
			}

			double converted = data.SelectedUnit.Convert(number);
			if (parameter as string == "double")
			{
				return converted;
			}

			bool noFormat = parameter is string text && text.EndsWith("NoFormat", StringComparison.Ordinal);
			return converted.ToString(noFormat ? "R" : "F" + data.Decimals, culture ?? CultureInfo.CurrentCulture);
		}

		/// <inheritdoc/>
		public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!TryGetDouble(value, culture, out double number))
			{
				return value is string ? System.Windows.DependencyProperty.UnsetValue : value;
			}

			return this.Data.SelectedUnit.ConvertBack(number);
		}

		private static bool TryGetDouble(object value, CultureInfo culture, out double number)
		{
			switch (value)
			{
				case string text:
					return double.TryParse(text.Trim(), NumberStyles.Float, culture ?? CultureInfo.CurrentCulture, out number);
				case IConvertible convertible when !(value is bool):
					number = System.Convert.ToDouble(convertible, CultureInfo.InvariantCulture);
					return true;
				default:
					number = 0;
					return false;
			}
		}

		private static string ToHtml(string sign)
		{
			return sign.Replace("²", "<sup>2</sup>").Replace("³", "<sup>3</sup>").Replace("⁴", "<sup>4</sup>").Replace("⁶", "<sup>6</sup>");
		}
	}
}
