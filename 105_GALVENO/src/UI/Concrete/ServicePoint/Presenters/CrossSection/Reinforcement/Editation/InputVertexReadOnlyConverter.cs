/*
 * Converts a bound collection view into a boolean: false when its source collection holds at least
 * one InputVertexYZ, true when it holds none or the value is null.
 */
using System;
using System.Windows.Data;
using GALVENO.Services.Concrete.ReinforcedSection;
using System.Linq;
using System.Collections;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    public class InputVertexReadOnlyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value must be an ICollectionView; any other type makes the as-cast
                // null and the member access throws.
                var list = (value as System.ComponentModel.ICollectionView).SourceCollection as IEnumerable;
                if (list != null)
                {
                    if (list.OfType<InputVertexYZ>().Count() > 0)
                    {
                        return false;
                    }
                    else return true;
                }
            }
            return true;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning UnsetValue means the binding writes nothing back.
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
