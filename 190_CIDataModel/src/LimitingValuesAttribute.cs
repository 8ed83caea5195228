using System;

namespace CI.DataModel
{
	/// <summary>
	/// Gives the values that a property may take.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class LimitingValuesAttribute : Attribute
	{
		/// <summary>Initializes a new instance of the <see cref="LimitingValuesAttribute"/> class: values from min to max.</summary>
		public LimitingValuesAttribute(double min, double max)
		{
			this.Limiting = ValueLimiting.LimitToIntervalError;
			this.Min = min;
			this.Max = max;
		}

		/// <summary>Initializes a new instance of the <see cref="LimitingValuesAttribute"/> class: one bound.</summary>
		/// <remarks>The bound is an object, so that two plain numbers such as (0, 1000) pick the interval.</remarks>
		public LimitingValuesAttribute(ValueLimiting limiting, object limit)
		{
			this.Limiting = limiting;
			this.Min = Convert.ToDouble(limit, System.Globalization.CultureInfo.InvariantCulture);
			this.Max = this.Min;
		}

		/// <summary>Gets which values the limit lets through.</summary>
		public ValueLimiting Limiting { get; }

		/// <summary>Gets the lower bound, or the one bound.</summary>
		public double Min { get; }

		/// <summary>Gets the upper bound, or the one bound.</summary>
		public double Max { get; }
	}
}
