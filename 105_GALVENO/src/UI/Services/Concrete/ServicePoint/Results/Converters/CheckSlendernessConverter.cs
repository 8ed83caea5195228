/*
 * Maps a slenderness CheckResult to the effect label to show: Ok and Notice give FirstOrderEffect,
 * and NotComputed gives OFF.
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
	public class CheckSlendernessConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value must be a CheckResult; a null fails at this cast.
			CheckResult checkResult = (CheckResult)value;
            if (checkResult == CheckResult.Ok || checkResult == CheckResult.Notice)
                return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.FirstOrderEffect;
            if (checkResult == CheckResult.NotComputed)
                return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OFF;
            // Every other result, Skipped among them, is shown as SecondOrderEffect rather than as
            // a NotOK label.
            return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.SecondOrderEffect;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
