/*
 * Holds two one-way converters for SIA crack width results. The multi-value converter joins a
 * Table16_Aim line with a localized suffix chosen by a boolean. The single-value converter maps
 * each CombinationType, including its sup and inf variants, to a localized combination name.
 * Values without a mapping fall back to their enum names, and neither converter supports
 * converting back.
 */
using System;
using System.Windows.Data;
using GALVENO.UI.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	/// <summary>
	/// CheckType convertor for crack width check
	/// </summary>
	public class CheckTypeCrackWidthConvertorSIA : IMultiValueConverter
	{
        /// <summary>
        /// Conversion
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The MultiBinding must supply at least two values: the Table16_Aim at index 0 and a
			// bool at index 1; an unset or mistyped value fails at these casts.
			var check = (GALVENO.Services.Concrete.ServicePoint.Results.SIA.Table16_Aim)value[0];
			// The bool only picks the suffix, CA when true and CNA when false; it does not change
			// which line is shown.
			string suffix = (bool)value[1] ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CA : GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CNA;
			string baseName = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Table16Line;
			// Example: Table16_3 with value[1] true yields the Table16Line text, then "-3,", then
			// the CA text, with no space after the comma.
			switch (check)
			{
				case GALVENO.Services.Concrete.ServicePoint.Results.SIA.Table16_Aim.Table16_1:
					return baseName + "-1," + suffix;
				case GALVENO.Services.Concrete.ServicePoint.Results.SIA.Table16_Aim.Table16_2:
					return baseName + "-2," + suffix;
				case GALVENO.Services.Concrete.ServicePoint.Results.SIA.Table16_Aim.Table16_3:
					return baseName + "-3," + suffix;
				case GALVENO.Services.Concrete.ServicePoint.Results.SIA.Table16_Aim.Table16_4:
					return baseName + "-4," + suffix;
				// Any other Table16_Aim is shown by its enum name alone, without the base name or
				// the suffix.
				default:
					return check.ToString();
			}
		}

        /// <summary>
        /// BackConversion
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			// Back conversion to the two source values is not supported.
			throw new NotImplementedException();
		}
	}

    /// <summary>
    /// CombinationType convertor for crack width check
    /// </summary>
	[ValueConversion(typeof(GALVENO.Analysis.CombinationType), typeof(string))]
	public class CombinationTypeCrackWidthConvertorSIA : IValueConverter
	{
        /// <summary>
        /// Conversion
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value must be a CombinationType; a null fails at this cast.
			var comboType = (GALVENO.Analysis.CombinationType)value;

			// Each combination family (QP, CAR, FRE) has a plain, a sup and an inf member, each
			// with its own resource string, so nine members get localized text.
			switch (comboType)
			{
				case GALVENO.Analysis.CombinationType.QP:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Convertor_Quasi;
                case GALVENO.Analysis.CombinationType.QP_sup:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Convertor_Quasi_sup;
                case GALVENO.Analysis.CombinationType.QP_inf:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Convertor_Quasi_inf;
                case GALVENO.Analysis.CombinationType.CAR:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Convertor_Char;
				case GALVENO.Analysis.CombinationType.CAR_sup:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Convertor_Char_sup;
				case GALVENO.Analysis.CombinationType.CAR_inf:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Convertor_Char_inf;
                case GALVENO.Analysis.CombinationType.FRE:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Convertor_Freq;
                case GALVENO.Analysis.CombinationType.FRE_sup:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Convertor_Freq_sup;
                case GALVENO.Analysis.CombinationType.FRE_inf:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Convertor_Freq_inf;
				default:
					return comboType.ToString();  // Default: just show the raw code
			}
		}

        /// <summary>
        /// BackConversion
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Only forward conversion is supported; a two-way binding would throw here.
			throw new NotImplementedException();
		}
	}
}
