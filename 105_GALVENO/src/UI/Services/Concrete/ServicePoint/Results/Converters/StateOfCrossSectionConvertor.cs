/*
 * Maps a StateOfCrackCrossSection value to its localized state label for the results view. It
 * covers application error, uncracked, cracked and calculate. Any other value is shown as its enum
 * name. Unlike the boolean StateOfCrossSectionConverter, this one can also show the error and
 * calculate states.
 */
using GALVENO.Services.Concrete;
using System;
using System.Globalization;
using System.Windows.Data;


namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters {
  [ValueConversion(typeof(StateOfCrackCrossSection), typeof(string))]
  public class StateOfCrossSectionConvertor : IValueConverter
  {
    public StateOfCrossSectionConvertor()
    {
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      StateOfCrackCrossSection stateOfCrackCrossSection = (StateOfCrackCrossSection)value;
      switch (stateOfCrackCrossSection) {
        case StateOfCrackCrossSection.ApplicationError:
          return Properties.Resources.StateApplicationError;
        case StateOfCrackCrossSection.UnCracked:
          return Properties.Resources.StateUnCracked;
        case StateOfCrackCrossSection.Cracked:
          return Properties.Resources.StateCracked;
        case StateOfCrackCrossSection.Calculate:
          return Properties.Resources.StateCalculate;
        default:
          // Values without a case display their enum name.
          return stateOfCrackCrossSection.ToString();
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
