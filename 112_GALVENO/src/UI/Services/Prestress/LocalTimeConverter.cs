/*
 * Multi-binding converter that shows a construction stage's time relative to a reference time.
 * values[0] must be the stage and values[1] a double. The difference between the two is formatted
 * by a TimeConverter using the same parameter and culture. Initial stages and any other input give
 * "0".
 */
using System;
using System.Windows.Data;
using System.Text;
using CI.Common.UnitConverters;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.UI.Services.Prestress
{
    internal class LocalTimeConverter : IMultiValueConverter
    {
        /// <summary>
        /// One TimeConverter is created for each LocalTimeConverter instance and reused for every
        /// conversion.
        /// </summary>
        private IValueConverter unitConverter = new TimeConverter();

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length > 1 && values[0] is IConstructionStage && values[1] is double)
            {
                IConstructionStage stage = values[0] as IConstructionStage;
                if (stage.Type != StageType.Initial)
                {
                    // For example, a stage time of 28 with a reference of 7 passes 21 to the
                    // TimeConverter.
                    double time = stage.Time - (double)values[1];
                    return unitConverter.Convert(time, typeof(string), parameter, culture);
                }
            }
            // This "0" is returned as a literal and is not passed through the TimeConverter.
            return "0";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
