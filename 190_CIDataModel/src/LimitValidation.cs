using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace CI.DataModel
{
	/// <summary>
	/// Checks that a value typed in lies within its limits. The text is read in the units of the
	/// converter, where one is given, and compared in the base units that the limits are in.
	/// </summary>
	public class LimitValidation : ValidationRule
	{
		/// <summary>Initializes a new instance of the <see cref="LimitValidation"/> class.</summary>
		public LimitValidation(IValueConverter converter, ValueLimiting limiting, double min, double max)
		{
			this.Converter = converter;
			this.Limiting = limiting;
			this.Min = min;
			this.Max = max;
		}

		/// <summary>Gets or sets the converter that reads the value typed in.</summary>
		public IValueConverter Converter { get; set; }

		/// <summary>Gets which values the limit lets through.</summary>
		public ValueLimiting Limiting { get; }

		/// <summary>Gets the lower bound, or the one bound.</summary>
		public double Min { get; }

		/// <summary>Gets the upper bound.</summary>
		public double Max { get; }

		/// <summary>Tells whether a value in base units lies within the limits.</summary>
		public bool IsValid(double value)
		{
			switch (this.Limiting)
			{
				case ValueLimiting.Exclusive:
					return value > this.Min && value < this.Max;
				case ValueLimiting.MinOnly:
				case ValueLimiting.Minimum:
				case ValueLimiting.MoreThanOrEqualToMin:
					return value >= this.Min;
				case ValueLimiting.PositiveValue:
					return value > this.Min;
				case ValueLimiting.StrictlyLowerThan:
				case ValueLimiting.Less:
					return value >= this.Min;
				default:
					return value >= this.Min && value <= this.Max;
			}
		}

		/// <inheritdoc/>
		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			object number = this.Converter != null ? this.Converter.ConvertBack(value, typeof(double), null, cultureInfo) : value;
			if (number is string text)
			{
				number = double.TryParse(text, NumberStyles.Float, cultureInfo, out double parsed) ? parsed : null;
			}

			if (!(number is double checkedValue))
			{
				return new ValidationResult(false, value);
			}

			return this.IsValid(checkedValue) ? ValidationResult.ValidResult : new ValidationResult(false, value);
		}
	}
}
