using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CI.DataModel
{
	/// <summary>
	/// Gives one pair of limits (the least and the greatest value, both included) for every
	/// property it is asked for. The limits are dependency properties, so they can be bound to the
	/// values that set them.
	/// </summary>
	public class LimitValueProvider : FrameworkElement, ILimitValueProvider
	{
		public static readonly DependencyProperty MinValueProperty =
			DependencyProperty.Register(nameof(MinValue), typeof(double), typeof(LimitValueProvider), new PropertyMetadata(double.NegativeInfinity));

		public static readonly DependencyProperty MaxValueProperty =
			DependencyProperty.Register(nameof(MaxValue), typeof(double), typeof(LimitValueProvider), new PropertyMetadata(double.PositiveInfinity));

		/// <summary>Gets or sets the least value (no limit by default).</summary>
		public double MinValue
		{
			get { return (double)GetValue(MinValueProperty); }
			set { SetValue(MinValueProperty, value); }
		}

		/// <summary>Gets or sets the greatest value (no limit by default).</summary>
		public double MaxValue
		{
			get { return (double)GetValue(MaxValueProperty); }
			set { SetValue(MaxValueProperty, value); }
		}

		public ValidationRule GetValidator(object propertyOwner, string propertyName, IValueConverter converter = null)
		{
			return new LimitValidation(converter, ValueLimiting.Inclusive, MinValue, MaxValue);
		}
	}
}
