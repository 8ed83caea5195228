/*
 * Turns a PartType value into its localized display name for one-way WPF binding. Each listed
 * member maps to its resource string. Null yields null, and a member without a case falls back to
 * the enum's own text.
 */
using System;
using System.Windows.Data;
using SyneLin.Connections.Data.PlateEditor;

namespace ConModeler.ConnectionPlugIn.View
{
    public class PartTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The unboxing cast throws InvalidCastException when value is not a boxed PartType,
            // for example a string.
            PartType retVal = (PartType)value;
            switch(retVal)
            {
                case PartType.Tongue:
                    return Properties.Resource.PartType_Tongue;
                case PartType.Gusset:
                    return Properties.Resource.PartType_Gusset;
                case PartType.Fin:
                    return Properties.Resource.PartType_Fin;
                case PartType.Lid:
                    return Properties.Resource.PartType_Lid;
                case PartType.InsertedPlate:
                    return Properties.Resource.PartType_InsertedPlate;
                case PartType.Stiffener:
                    return Properties.Resource.PartType_Stiffener;
                case PartType.EndPlate:
                    return Properties.Resource.PartType_EndPlate;
                case PartType.EndPlateOnFlanges:
                    return Properties.Resource.PartType_EndPlateOnFlanges;
                case PartType.Flange:
                    return Properties.Resource.PartType_Flange;
                case PartType.Widener:
                    return Properties.Resource.PartType_Widener;
            }

            // Reached for a PartType with no case above: returns the member's name, or its number
            // when the value is not a defined member.
            return value.ToString();

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue tells the binding engine that no conversion took place, so a two-way
            // binding never writes back through this converter.
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
