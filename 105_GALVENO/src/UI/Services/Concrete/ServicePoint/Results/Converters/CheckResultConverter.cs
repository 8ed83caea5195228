/*
 * Maps a CheckResult to the general localized check label: Ok and Notice show OK, NotComputed
 * shows OFF, Skipped shows NotDone, and any other result shows NotOK.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Point = System.Windows.Point;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Concrete.ServicePoint.Result;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.ULS;


namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(CheckResult), typeof(string))]
	public class CheckResultConverter : IValueConverter
	{
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null source returns null rather than a label, so an unset result does not reach
            // the enum cast below.
            if (value == null) return null;

            var checkResult = (CheckResult)value;

            if (checkResult == CheckResult.Ok || checkResult == CheckResult.Notice)
                return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OK;
            if (checkResult == CheckResult.NotComputed)
                return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
            // Skipped is told apart from NotComputed, so a skipped check reads NotDone rather than
            // OFF; any value not listed falls through to NotOK.
            if (checkResult == CheckResult.Skipped)
                return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotDone;
            return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotOK;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
