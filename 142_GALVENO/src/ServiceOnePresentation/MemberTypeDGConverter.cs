/*
 * One-way WPF value converter that turns a MemberTypeForDeflectionCheck value into its text from
 * the SteelService resources. Each listed member type maps to its own resource string, and any
 * other value gives an empty string. ConvertBack always throws, so bindings that use this
 * converter must not write back to the source.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using GALVENO.ServiceOnePresentation.Properties;

namespace GALVENO.ServiceOnePresentation
{
  [ValueConversion(typeof(MemberTypeDGConverter), typeof(String))]
  internal class MemberTypeDGConverter : IValueConverter
  {
    public MemberTypeDGConverter()
    {
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The unboxing cast needs a boxed MemberTypeForDeflectionCheck or a boxed value of its
      // underlying integer type. A null value or any other type throws here instead of falling
      // through to the default case.
      switch ((SWCCCheckData.MemberTypeForDeflectionCheck)value)
      {
        case SWCCCheckData.MemberTypeForDeflectionCheck.Values:
          return Resources.SteelService.MemberTypeDG_Values;
        case SWCCCheckData.MemberTypeForDeflectionCheck.Columns:
          return Resources.SteelService.MemberTypeDG_Columns;
        case SWCCCheckData.MemberTypeForDeflectionCheck.PurlinBeams:
          return Resources.SteelService.MemberTypeDG_PurlinBeams;
        case SWCCCheckData.MemberTypeForDeflectionCheck.CrosswallPurlinBeams:
          return Resources.SteelService.MemberTypeDG_CrosswallPurlinBeams;
        case SWCCCheckData.MemberTypeForDeflectionCheck.SidewallPurlinBeams:
          return Resources.SteelService.MemberTypeDG_SidewallPurlinBeams;
        case SWCCCheckData.MemberTypeForDeflectionCheck.GableColumns:
          return Resources.SteelService.MemberTypeDG_GableColumns;
        case SWCCCheckData.MemberTypeForDeflectionCheck.GableColumnsMTBeams:
          return Resources.SteelService.MemberTypeDG_GableColumnsMTBeams;
        case SWCCCheckData.MemberTypeForDeflectionCheck.HelpForGableColumns:
          return Resources.SteelService.MemberTypeDG_HelpForGableColumns;
        case SWCCCheckData.MemberTypeForDeflectionCheck.CraneBeams:
          return Resources.SteelService.MemberTypeDG_CraneBeams;
        case SWCCCheckData.MemberTypeForDeflectionCheck.FlangeBracings:
          return Resources.SteelService.MemberTypeDG_FlangeBracings;
        case SWCCCheckData.MemberTypeForDeflectionCheck.EavesBeams:
          return Resources.SteelService.MemberTypeDG_EavesBeams;
        case SWCCCheckData.MemberTypeForDeflectionCheck.GirtBeams:
          return Resources.SteelService.MemberTypeDG_GirtBeams;
        case SWCCCheckData.MemberTypeForDeflectionCheck.PurlinBeamsCEEC:
          return Resources.SteelService.MemberTypeDG_PurlinBeamsCEEC;
        // A value with no case here, such as a member added to the enumeration later, shows as
        // blank text and does not raise an error.
        default:
          return "";
      }
    }

    /// <summary>
    /// A TwoWay or OneWayToSource binding would reach this method when the target changes and fail
    /// with NotSupportedException.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
