/*
 * Four WPF converters that turn crack-width check types and load-combination types into localized
 * labels from Properties.Resources for the result tables. Each reads enum values from the binding
 * and maps them in a switch, and enum values with no case fall back to their enum name. The two
 * combination converters differ only in that the multi-value one also reads the calculation type
 * and adds a short- or long-term suffix to the base combinations. None of them converts back.
 */
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Windows.Data;



namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters {
  /// <summary>
  /// Expects value[0] as a TypeSLSCrackWidthCheck and value[1] as a bool for positive bending; the
  /// bending flag affects only CW_a_cr.
  /// </summary>
  public class CheckTypeCrackWidthConvertor : IMultiValueConverter {
    public CheckTypeCrackWidthConvertor() {
    }

    public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      TypeSLSCrackWidthCheck typeSLSCrackWidthCheck = (TypeSLSCrackWidthCheck)value[0];
      bool isPositiveBending = (bool)value[1];
      switch (typeSLSCrackWidthCheck) {
        // Positive bending selects the CA label and negative bending the CNA label.
        case TypeSLSCrackWidthCheck.CW_a_cr:
          if (isPositiveBending)
            return Properties.Resources.Convertor_CW_CA;
          else
            return Properties.Resources.Convertor_CW_CNA;
        case TypeSLSCrackWidthCheck.CW_w_k:
          return Properties.Resources.Converor_DL;
        case TypeSLSCrackWidthCheck.CW_s_rm:
          return Properties.Resources.Converor_DS;
        
        // The TP label gets a "-P" suffix for CW_sigP_shear and CW_sig_s, "+P" for CW_sigP and
        // CW_s_rm_shear, and no suffix for CW_bond, CW_shear and CW_epsilon_m.
        case TypeSLSCrackWidthCheck.CW_sigP_shear:
          return Properties.Resources.Converor_TP + "-P";
        case TypeSLSCrackWidthCheck.CW_sig_s:
          return Properties.Resources.Converor_TP + "-P";
        case TypeSLSCrackWidthCheck.CW_sigP:
          return Properties.Resources.Converor_TP + "+P";
        case TypeSLSCrackWidthCheck.CW_s_rm_shear:
          return Properties.Resources.Converor_TP + "+P";
        case TypeSLSCrackWidthCheck.CW_bond:
          return Properties.Resources.Converor_TP;
        case TypeSLSCrackWidthCheck.CW_shear:
          return Properties.Resources.Converor_TP;
        case TypeSLSCrackWidthCheck.CW_epsilon_m:
          return Properties.Resources.Converor_TP;
        default:
          // Any check type without a case, such as CW_punching, is shown as its enum name, here
          // "CW_punching".
          return typeSLSCrackWidthCheck.ToString();
      }
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
      throw new NotImplementedException();
    }
  }

  /// <summary>
  /// Single-value version with no short or long suffix; the attribute declares the source and
  /// target types for tooling.
  /// </summary>
  [ValueConversion(typeof(CombinationType), typeof(string))]
  public class CombinationTypeCrackWidthConvertor : IValueConverter {
    public CombinationTypeCrackWidthConvertor() {
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      // The unboxing throws if the bound value is not a CombinationType.
      CombinationType combinationType = (CombinationType)value;
      switch (combinationType) {
        case CombinationType.QuasiPermanent:
          return Properties.Resources.Convertor_Quasi;        
        case CombinationType.QuasiPermanent_sup:
          return Properties.Resources.Convertor_Quasi_sup;
        case CombinationType.QuasiPermanent_inf:
          return Properties.Resources.Convertor_Quasi_inf;

        case CombinationType.Characteristic:
          return Properties.Resources.Convertor_Char;
        case CombinationType.Characteristic_sup:
          return Properties.Resources.Convertor_Char_sup;
        case CombinationType.Characteristic_inf:
          return Properties.Resources.Convertor_Char_inf;

        case CombinationType.Frequent:
          return Properties.Resources.Convertor_Freq;
        case CombinationType.Frequent_sup:
          return Properties.Resources.Convertor_Freq_sup;
        case CombinationType.Frequent_inf:
          return Properties.Resources.Convertor_Freq_inf;
        default:
          // Unmapped combination types display their enum name.
          return combinationType.ToString();
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      throw new NotImplementedException();
    }
  }

  /// <summary>
  /// Expects value[0] as a CombinationType and value[1] as a CalculationType.
  /// </summary>
  public class CombinationTypeConvertor : IMultiValueConverter {
    public CombinationTypeConvertor() {
    }

    public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      CombinationType combinationType = (CombinationType)value[0];
      CalculationType calculationType = (CalculationType)value[1];
      // Only CW_Short and CW_Long produce a suffix, and every other calculation type leaves it
      // empty. For example, QuasiPermanent with CW_Long gives the Quasi label followed by "-long".
      string shortLong = "";
      if (calculationType == CalculationType.CW_Short)
        shortLong = "-short";
      else if (calculationType == CalculationType.CW_Long)
        shortLong = "-long";

      switch (combinationType) {
        case CombinationType.QuasiPermanent:
          return Properties.Resources.Convertor_Quasi + shortLong;
        // The sup and inf variants never get the short or long suffix; only the three base
        // combinations do.
        case CombinationType.QuasiPermanent_sup:
          return Properties.Resources.Convertor_Quasi_sup;
        case CombinationType.QuasiPermanent_inf:
          return Properties.Resources.Convertor_Quasi_inf;

        case CombinationType.Characteristic:
          return Properties.Resources.Convertor_Char + shortLong;
        case CombinationType.Characteristic_sup:
          return Properties.Resources.Convertor_Char_sup;
        case CombinationType.Characteristic_inf:
          return Properties.Resources.Convertor_Char_inf;

        case CombinationType.Frequent:
          return Properties.Resources.Convertor_Freq + shortLong;
        case CombinationType.Frequent_sup:
          return Properties.Resources.Convertor_Freq_sup;
        case CombinationType.Frequent_inf:
          return Properties.Resources.Convertor_Freq_inf;
        default:
          return combinationType.ToString();
      }
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
