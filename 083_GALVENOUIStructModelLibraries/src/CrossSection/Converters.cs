/*
 * Two WPF value converters turn enum values into localized display labels taken from the project's
 * resource strings. CharacteristicsTypeConverter maps a CharacteristicsType to a label and adds
 * the marker " *)" to the cross-section and weakened labels when the binding parameter is
 * "explanation". CssTypeToStringConverter maps a CrossSectionType to a label, and several related
 * shapes share one label. Both work in one direction only: the first throws on ConvertBack and the
 * second returns DependencyProperty.UnsetValue.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
    /// <summary>
    /// The ValueConversion attribute only describes the conversion for tools and designers. It does
    /// not check the input type at runtime, so the pattern match below still has to handle other
    /// values.
    /// </summary>
    [ValueConversion(typeof(CharacteristicsType), typeof(string))]
    public class CharacteristicsTypeConverter : IValueConverter
    {
        /// <summary>
        /// The ConverterParameter changes the result only for the CrossSection and Weaken cases.
        /// All other kinds return their label whatever the parameter is.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            {
                // A null value or any value that is not a CharacteristicsType fails this match and
                // falls through to the empty string at the end.
                if (value is CharacteristicsType valueAsCharacteristicsType)
                {
                    switch (valueAsCharacteristicsType)
                    {
                        case CharacteristicsType.CrossSection:
                            // A null parameter gives the plain label. A parameter that is not
                            // equal to "explanation" also gives the plain label.
                            if (parameter != null)
                            {
                                // object.Equals compares against the string "explanation", so
                                // ConverterParameter=explanation in XAML matches. For example,
                                // that binding returns the CrossSectionCharacteristics text
                                // followed by " *)".
                                if (parameter.Equals("explanation"))
                                    return Properties.Resources.CrossSectionCharacteristics + " *)";
                                else
                                    return Properties.Resources.CrossSectionCharacteristics;
                            }
                            else
                                return Properties.Resources.CrossSectionCharacteristics;
                        case CharacteristicsType.Reinforcement:
                            return Properties.Resources.ReinforcementCharacteristics;
                        case CharacteristicsType.Tendon:
                            return Properties.Resources.TendonCharacteristics;
                        case CharacteristicsType.Duct:
                            return Properties.Resources.DuctCharacteristics;
                        case CharacteristicsType.Weaken:
                            // The parameter rule here is the same as in the CrossSection case:
                            // only "explanation" adds the " *)" marker.
                            if (parameter != null)
                            {
                                if (parameter.Equals("explanation"))
                                    return Properties.Resources.WeakenedCrossSectionCharacteristics + " *)";
                                else
                                    return Properties.Resources.WeakenedCrossSectionCharacteristics;
                            }
                            else
                                return Properties.Resources.WeakenedCrossSectionCharacteristics;
                    }
                }
            }
            // This line is reached for inputs that are not a CharacteristicsType. It is also
            // reached for enum values with no case, such as a numeric value outside the named
            // members.
            return string.Empty;
        }

        /// <summary>
        /// The converter is one-way. Any binding that tries to push a value back to its source will
        /// get a NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Maps a CrossSectionType to the display label of its shape family. Every value that has no
    /// case of its own shows the Unknown label.
    /// </summary>
    public class CssTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            {
                // The value must be a boxed CrossSectionType. A null value or a value of another
                // type makes this unboxing cast throw before the switch runs.
                switch ((CrossSectionType) value)
                {
                    case CrossSectionType.RolledI: 
                    case CrossSectionType.FabricatedI:
                        return Properties.Resources.RolledI;
                    case CrossSectionType.RolledAngle:
                    case CrossSectionType.FabricatedAngle:
                        return Properties.Resources.RolledAngle;
                    case CrossSectionType.RolledT:
                        return Properties.Resources.RolledT;
                    case CrossSectionType.RolledU:
                    case CrossSectionType.FabricatedU:
                        return Properties.Resources.RolledU;
                    case CrossSectionType.RolledRHS:
                        return Properties.Resources.RolledRHS;
                    case CrossSectionType.RolledCHS:
                        return Properties.Resources.RolledCHS;
                    case CrossSectionType.Rolled2Uo:
                        return Properties.Resources.Rolled2Uo;
                    case CrossSectionType.Rolled2Uc:
                        return Properties.Resources.Rolled2Uc;
                    case CrossSectionType.Rolled2Lu:
                        return Properties.Resources.Rolled2Lu;
                    case CrossSectionType.Rolled2Lt:
                        return Properties.Resources.Rolled2Lt;
                    case CrossSectionType.Tw:
                        return Properties.Resources.Tw;
                    case CrossSectionType.Tg:
                        return Properties.Resources.Tg;
                    case CrossSectionType.Lg:
                        return Properties.Resources.Lg;
                    case CrossSectionType.LgMirrored:
                        return Properties.Resources.LgMirrored;
                    case CrossSectionType.Ug:
                        return Properties.Resources.Ug;
                    case CrossSectionType.Iwn:
                        return Properties.Resources.Iwn;
                    case CrossSectionType.Iw:
                        return Properties.Resources.Iw;
                    case CrossSectionType.Ign:
                        return Properties.Resources.Ign;
                    case CrossSectionType.Igh:
                        return Properties.Resources.Igh;
                    case CrossSectionType.Zg:
                        return Properties.Resources.Zg;
                    case CrossSectionType.CHSg:
                        return Properties.Resources.CHSg;
                    case CrossSectionType.RHSg:
                        return Properties.Resources.RHSg;
                    case CrossSectionType.O:
                        return Properties.Resources.O;
                    case CrossSectionType.Rect:
                        return Properties.Resources.Rect;
                    case CrossSectionType.OneComponentCss:
                        return Properties.Resources.OneComponentCss;
                    case CrossSectionType.Rolled2I:
                        return Properties.Resources.Rolled2I;
                    case CrossSectionType.BoxFl:
                        return Properties.Resources.BoxFl;
                    case CrossSectionType.BoxWeb:
                        return Properties.Resources.BoxWeb;
                    case CrossSectionType.Box2I:
                        return Properties.Resources.Box2I;
                    case CrossSectionType.Box2U:
                        return Properties.Resources.Box2U;
                    case CrossSectionType.Box2U2PI:
                        return Properties.Resources.Box2U2PI;
                    case CrossSectionType.Box2L:
                        return Properties.Resources.Box2L;
                    case CrossSectionType.Box4L:
                        return Properties.Resources.Box4L;
                    case CrossSectionType.Oval:
                        return Properties.Resources.Oval;
                    // General, GeneralWithEdge and Shell all show the General label, so these
                    // three cannot be told apart in the displayed text.
                    case CrossSectionType.General:
                        return Properties.Resources.General;
                    case CrossSectionType.GeneralWithEdge:
                        return Properties.Resources.General;
                    case CrossSectionType.Shell:
                        return Properties.Resources.General;
                    // Enum members not listed above, and numeric values outside the enum, show the
                    // Unknown label.
                    default:
                        return Properties.Resources.Unknown;
                }
            }
        }
	
        /// <summary>
        /// Returning UnsetValue tells the WPF binding that no value was produced, so nothing is
        /// written back to the source property.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
