/*
 * Turns a numeric check ratio into a status string for WPF bindings and report code. Convert fixes
 * the limit at 1 and calls GetStatusString, which can also be used directly with any limit.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using static GALVENO.Extension;

namespace DRDModeler.Report.HtmlReport
{
	/// <summary>
	/// Declares double to string; the value must be a boxed double, since the cast below throws for
	/// other types.
	/// </summary>
	[ValueConversion(typeof(double), typeof(string))]
	public class CheckStatusConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return null;

			var checkValue = (double)value;
			const double limitValue = 1d;
			return GetStatusString(checkValue, limitValue);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// One-way only: binding a status back to a number throws.
			throw new NotImplementedException();
		}

		#endregion

		/// <summary>
		/// NaN gives an empty string; a value at or under the limit by IsLesserOrEqual gives OK, so
		/// with limit 1 a value of 0.85 gives OK and 1.2 gives NotOK.
		/// </summary>
		public static string GetStatusString(double checkValue, double LimitValue)
		{
			if (Double.IsNaN(checkValue))
				return string.Empty;
			return checkValue.IsLesserOrEqual(LimitValue) ?
				Properties.Resources.OK :
				Properties.Resources.NotOK;
		}

	}
}
