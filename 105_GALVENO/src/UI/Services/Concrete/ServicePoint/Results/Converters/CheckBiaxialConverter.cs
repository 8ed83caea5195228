/*
 * Turns a CheckResult into one of three localized biaxial-check labels; binding back is not
 * supported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Point = System.Windows.Point;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Concrete.ServicePoint.Result;
using GALVENO.Results.Checks;


namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(CheckResult), typeof(string))]
	public class CheckBiaxialConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The bound value must be a CheckResult; a null or another type fails at this cast.
			CheckResult checkResult = (CheckResult)value;
            // Notice counts as satisfied just like Ok, NotComputed shows OFF, and every other
            // result, Skipped included, falls through to NotSatisfied.
            if (checkResult == CheckResult.Ok || checkResult == CheckResult.Notice)
                return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Satisfied;
            if (checkResult == CheckResult.NotComputed)
                return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
            return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotSatisfied;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
