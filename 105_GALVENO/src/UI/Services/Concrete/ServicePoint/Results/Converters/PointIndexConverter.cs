using GALVENO.Concrete.Results;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
  /// <summary>
  /// An extended index of result point.
  /// </summary>
  [ValueConversion(typeof(int), typeof(int))]
  public class PointIndexConverter : IValueConverter
  {
    /// <summary>
    /// Extends basic indexing about indexing of extra result points, for tendons, renfbars, extreme fibers etc.
    /// </summary>
    /// <param name="value">Index of result point.</param>
    /// <param name="targetType">Unused parameter</param>
    /// <param name="parameter">A keyword of point, for that need special indexing.
    /// "ReinfBar" - for point from ResultReinforcingBar, "Tendon" - for point from ResultTendon, "IndexOfExtremeFiberWithMinStrain"- for point witch has minimal strain.
    /// Unused for point from ResultExtremeFiber.
    /// </param>
    /// <param name="culture">Unused parameter.</param>
    /// <returns></returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A null parameter, or an unknown keyword, returns the index unchanged.
      if (parameter != null)
      {
        // Bar fibres are numbered from 20000 and tendon fibres from 10000. For example, 20003
        // shows as bar point 3 and 10007 as tendon point 7.
        if (parameter.Equals("ReinfBar"))
          return ((int)value - 20000);   //fibre is in bar
        else if (parameter.Equals("Tendon"))
          return ((int)value - 10000); // fibre is in tendon
        else if (parameter.Equals("IndexOfExtremeFiberWithMinStrain"))
        {
          // For this keyword the bound value is a polygon component, not an int. A null component
          // shows index 1.
          IResultPolygonComponent pc = (IResultPolygonComponent)value;
          return pc != null ? pc.GetMinStrain().PointIndex : 1;
        }
      }
      // Throws if the value is not a boxed int.
      return (int)value; //fibre is in extreme fiber
    }

    /// <summary>
    /// Throw an excepton.
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <exception cref="NotImplementedException">This function is not implenented.</exception>
    /// <returns></returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
