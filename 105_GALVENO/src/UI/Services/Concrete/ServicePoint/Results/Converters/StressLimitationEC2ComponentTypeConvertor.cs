/*
 * Maps a stress-limitation check type to the label of the component it checks. Both concrete
 * compression checks, the general one and the Field one, share the concrete fibre label. The
 * tendon check maps to the tendon label and the tension-reinforcement check to the reinforcement
 * bar label.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;


namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
  [ValueConversion(typeof(TypeSLSLimitStressCheck), typeof(string))]
  public class StressLimitationEC2ComponentTypeConvertor : IValueConverter
  {
    public StressLimitationEC2ComponentTypeConvertor() {
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
      TypeSLSLimitStressCheck typeSLSLimitStressCheck = (TypeSLSLimitStressCheck)value;

      switch (typeSLSLimitStressCheck)
      {
        case TypeSLSLimitStressCheck.CE_Limit_StressCompresionConcrete:
          return Resources.ConcreteFibre;
        case TypeSLSLimitStressCheck.CE_Limit_StressCompresionConcreteField:
          return Resources.ConcreteFibre;
        case TypeSLSLimitStressCheck.CE_Limit_Tendon:
          return Resources.Tendon;
        case TypeSLSLimitStressCheck.CE_Limit_StressTensionReinfar:
          return Resources.ReinfBar;
      }

      // Any other check type gives an empty string rather than its enum name, so the cell stays
      // blank.
      return "";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
