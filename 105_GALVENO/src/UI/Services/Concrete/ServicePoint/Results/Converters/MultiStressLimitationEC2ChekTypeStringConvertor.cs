using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.Analysis;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
  /// <summary>
  /// Multi-value converter: values[0] is the stress check type's name, values[1] the combination
  /// type, values[2] the national annex code. Gives the check's text, from the label kept under the
  /// check's name, with the combination's label after it.
  /// </summary>
  public class MultiStressLimitationEC2ChekTypeStringConvertor : IMultiValueConverter {

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
      string checkName = (string)values[0];
      CombinationType combiType = (CombinationType)values[1];

      // The labels stand under the check's and the combination's names (a missing one gives its
      // name); values[2], the annex, doesn't change them.
      string check = Resources.ResourceManager.GetString(checkName, culture);
      string combination = Resources.ResourceManager.GetString(combiType.ToString(), culture);
      return check + " (" + combination + ")";
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
      throw new NotSupportedException();
    }
  }
}
