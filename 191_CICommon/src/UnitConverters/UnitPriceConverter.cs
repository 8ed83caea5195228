namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.UnitPrice"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class UnitPriceConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="UnitPriceConverter"/> class.</summary>
		public UnitPriceConverter()
			: base(UnitsEnum.UnitPrice)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="UnitPriceConverter"/> class whose unit is shown as the currency sign (the bill of material's prices).</summary>
		public UnitPriceConverter(string currencySign)
			: this()
		{
			this.CurrencySign = currencySign;
		}

		/// <summary>Gets the sign shown as the unit; the unit's own sign where it is empty.</summary>
		public string CurrencySign { get; }

		/// <inheritdoc/>
		public override object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			switch (parameter as string)
			{
				case "signOnly":
				case "unit":
				case "htmlSign":
					if (!string.IsNullOrEmpty(this.CurrencySign))
					{
						return this.CurrencySign;
					}

					break;
			}

			return base.Convert(value, targetType, parameter, culture);
		}
	}
}
