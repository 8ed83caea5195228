/*
 * Multi-value WPF converter that formats a crack-width check result for display: value[0] is the
 * check type and value[1] is the numeric result. Unset binding values are passed straight through.
 * Otherwise the check type picks a unit converter for crack width, stress or strain, and the raw
 * value goes to it with the same target type, parameter and culture.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.UI.Common;
using System;
using System.Windows.Data;


namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters {
  public class CheckResultValueCrackWidthConvertor : IMultiValueConverter {
    public CheckResultValueCrackWidthConvertor() {
    }

    public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

      string typeStr = value[0].ToString();
      string valueStr = value[1].ToString();

      // DependencyProperty.UnsetValue prints as this string, so returning early keeps the casts
      // below from throwing while either binding has no value yet.
      if (typeStr == "{DependencyProperty.UnsetValue}")
        return typeStr;

      if (valueStr == "{DependencyProperty.UnsetValue}")
        return valueStr;

      TypeSLSCrackWidthCheck typeSLSCrackWidthCheck = (TypeSLSCrackWidthCheck)value[0];
      // This unboxing needs a boxed double even in the branches that only pass value[1] on;
      // valueResult itself is used only by the default branch.
      double valueResult = (double)value[1];
      switch (typeSLSCrackWidthCheck) {
        case TypeSLSCrackWidthCheck.CW_a_cr:
        case TypeSLSCrackWidthCheck.CW_w_k:
          CrackWidthConverter crackWidthConverter = new CrackWidthConverter();
          return crackWidthConverter.Convert(value[1], targetType, parameter, culture);
        
        case TypeSLSCrackWidthCheck.CW_sig_s:
        case TypeSLSCrackWidthCheck.CW_bond:
        case TypeSLSCrackWidthCheck.CW_sigP:
        case TypeSLSCrackWidthCheck.CW_s_rm:
        case TypeSLSCrackWidthCheck.CW_sigP_shear:
        case TypeSLSCrackWidthCheck.CW_s_rm_shear:
        case TypeSLSCrackWidthCheck.CW_shear:
        case TypeSLSCrackWidthCheck.CW_punching:
          StressConverter stressConvertor = new StressConverter();
          return stressConvertor.Convert(value[1], targetType, parameter, culture);
        case TypeSLSCrackWidthCheck.CW_epsilon_m:
          StrainConverter strainConvertor = new StrainConverter();
          return strainConvertor.Convert(value[1], targetType, parameter, culture);
        // Check types not listed above are shown as the plain number with no unit conversion.
        default:
          return valueResult.ToString();
      }
    }

    /// <summary>
    /// Conversion is one-way, so bindings using this converter must not write back.
    /// </summary>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
