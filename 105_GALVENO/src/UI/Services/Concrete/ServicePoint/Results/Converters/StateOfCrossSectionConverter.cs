/*
 * Maps a boolean cracked flag to a localized label: true gives Cracked and false gives Uncracked.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.UI.Concrete.ServicePoint.Properties;


namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
  public class StateOfCrossSectionConverter : IValueConverter
  {
    public StateOfCrossSectionConverter() {
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

      // Unboxing throws for null or non-boolean input, so the binding must always supply a bool.
      bool bOut = (bool)value;
      if (bOut)
        return Resources.Cracked;
      else
        return Resources.Uncracked;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
