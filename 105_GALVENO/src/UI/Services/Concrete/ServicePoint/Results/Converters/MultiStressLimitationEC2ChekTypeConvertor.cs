/*
 * Multi-value adapter for stress-limitation check labels that hands all the work to
 * MultiStressLimitationEC2ChekTypeStringConvertor. It reads the check type, combination type and
 * national annex code from the binding and passes the check type on as its enum name string, so
 * the string converter can key its labels by name.
 */
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Setup;
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.UI.Services.Converters;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
  [ValueConversion(typeof(TypeSLSLimitStressCheck), typeof(string))]
  [ValueConversion(typeof(CombinationType), typeof(string))]
  public class MultiStressLimitationEC2ChekTypeConvertor : IMultiValueConverter {

    public MultiStressLimitationEC2ChekTypeConvertor() {

    }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
      MultiStressLimitationEC2ChekTypeStringConvertor convertor = new MultiStressLimitationEC2ChekTypeStringConvertor();

      TypeSLSLimitStressCheck typeSLSLimitStressCheck = (TypeSLSLimitStressCheck)values[0];
      // The inner converter receives them in this order: check name, combination, annex code. Each
      // cast throws if the bound value has another type.
      object[] tObjects = new object[] { typeSLSLimitStressCheck.ToString(), (CombinationType)values[1], (NationalAnnexCode)values[2] };
      return convertor.Convert(tObjects, targetType, parameter, culture);
    }

    public object[] ConvertBack(object values, Type[] targetType, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
