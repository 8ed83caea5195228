using ConModeler.ConnectionPlugIn;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ConModeler.Eyeshot
{
    /// <summary>
    /// Converts Load effect purpose to bool value - if purpose is Applied effect, converter returns TRUE, 
    /// for any other purpose converter returns FALSE
    /// </summary>
    public class LoadPurposeToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Outside ConDesignProposer mode the result is always false. Inside that mode, a value
        /// that is not an ePurpose yields true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!SyneLin.WsBase.SharedAppData.IsCustomUIMode(SyneLin.WsBase.SharedAppData.CustomUIMode.ConDesignProposer))
                return false;

            if (value is LoadEffectData.ePurpose)
            {
                LoadEffectData.ePurpose loadPurpose = (LoadEffectData.ePurpose)value;
                return loadPurpose == LoadEffectData.ePurpose.Applied;
            }
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
