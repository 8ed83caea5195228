/*
 * Carries one summary check result (a value, a limit, free text and two enums) and turns it into a
 * display string. CheckContext says which item the result concerns, and MsgContext picks how
 * UnityCheckMessage renders it. Some contexts return a fixed resource string. Others format
 * CheckValue and Limit as percentages, or pass them through a strain or coefficient unit converter
 * using the culture of the WPF application's dispatcher thread. The strain helpers return empty
 * pieces when no Application exists.
 */
using System.Runtime.Serialization;
using ConModeler.DataProviderService;
using System.Windows;
using System.Windows.Data;
using CI.Common.UnitConverters;
using System.Windows.Controls.Primitives;
using System;
using ConModeler.Properties;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
  public class SummaryCheckResData: BaseCheckResData
  {
    [DataMember]
    public double CheckValue { get; set; }

    public enum Context { Nothing, Plate, Bolt, Buckling, AnchorsASD, BasePlateShearLugASD, CrtBlock, PlateDeformation, AnchorageNotCalculated,

      // Values that files of another version name (CheckDispatcher.Summary, CheckResultImageVisibilityConverter, ConnReportModel, SummaryTableRow): appended, so stored numbers keep theirs.
      AllPlatesInBearing = 9, AllPlatesInYield = 10, Baseplate = 11, Baseplate_Shear = 12, Baseplate_in_bending = 13, BeamCrippling = 14, Concrete_block = 15, Concrete_block_colouring = 16, Cost = 17, FinLocalBuckling = 18, HaunchPlasticResistance = 19, MaterialUtilization = 20, PlatesDeformation = 21, WeldDeformation = 22};
    /// <summary>
    /// Identifies to which item belogns Check value message.
    /// </summary>
    [DataMember]
    public Context CheckContext { get; set; }

    /// <summary>
    /// Every value here has its own case in UnityCheckMessage. The default branch, which returns an
    /// empty string, is reached only by a number cast into the enum outside this list.
    /// </summary>
    public enum MessageContext { Analysis, Calculated, NotCalculated, Singularity, Checked, Buckling, Detailing, CheckValue, Strain, Cost };

    /// <summary>
    /// Identifies what exatly is calculated and message.
    /// </summary>
    [DataMember]
    public MessageContext MsgContext { get; set; }
    /// <summary>
    /// Identifies limit value
    /// </summary>
    [DataMember]
    public double Limit { get; set; }

    [DataMember]
    public string TxtMessage { get; set; }

    /// <summary>
    /// Data copy from SummaryCheckResData object (from) to SummaryCheckResData object (to).
    /// </summary>
    public static void Copy(SummaryCheckResData from, SummaryCheckResData to)
    {
      to.CopyPropertiesFrom(from);
    }

    public SummaryCheckResData()
    {
    }

    public string UnityCheckMessage()
    {
      switch (MsgContext)
      {
        case MessageContext.Detailing:
          return Resources.Detailing;

        case MessageContext.Calculated:
          return Resources.Calculated;

        case MessageContext.NotCalculated:
          return Resources.NotCalculated;

        case MessageContext.Checked:
          return GetUnityCheckMessage(CheckValue, Limit);

        case MessageContext.Strain:
          return GetUnityCheckMessageStrain(CheckValue, Limit);

        case MessageContext.Singularity:
          return Resources.Singularity;

        // Buckling displays Limit rather than CheckValue, turned into text by CoeffConverter.
        case MessageContext.Buckling:
          CoeffConverter coeffConverter = new CoeffConverter();
          return coeffConverter.Convert(Limit, typeof(string), null, Application.Current.Dispatcher.Thread.CurrentCulture).ToString();

        case MessageContext.CheckValue:
          // CheckValue is treated as a fraction. For example, 0.853 becomes " 85.3%",
          // right-aligned to five characters before the percent sign.
          return string.Format("{0,5:0.0}%", CheckValue * 100.0);

        case MessageContext.Cost:
          // Prints at most two decimals followed by a currency sign. For example, 12.5 gives
          // "12.5" and 3.0 gives "3".
          return string.Format("{0:0.##}\u20ac", CheckValue);

        case MessageContext.Analysis:
          return TxtMessage;

        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Both values are scaled by 100 before comparing, so 0.95 against 1.0 gives " 95.0 &lt; 100%".
    /// Equal values also take the "&lt;" branch. Only the check value is padded and rounded to one
    /// decimal; the limit uses default formatting.
    /// </summary>
    public static string GetUnityCheckMessage(double maxUnityCheck, double limit)
    {
      maxUnityCheck = maxUnityCheck * 100.0;
      limit = limit * 100.0;
      string message;
      if (maxUnityCheck > limit)
      {
        message = string.Format("{0,5:0.0} > {1}%", maxUnityCheck, limit);
      }
      else
      {
        message = string.Format("{0,5:0.0} < {1}%", maxUnityCheck, limit);
      }

      return message;
    }

    /// <summary>
    /// Compares the raw values, then formats each with StrainSteelConverter and appends the unit
    /// sign once, after the limit. Equal values print "&lt;". Outside an application both numbers
    /// and the sign come back empty, leaving just " &gt; " or " &lt; ".
    /// </summary>
    public static string GetUnityCheckMessageStrain(double maxUnityCheck, double limit)
    {
      string message;
      StrainSteelConverter strainSteelConverter = new StrainSteelConverter();
      string strMaxUnityCheck = UnitConvert(maxUnityCheck, strainSteelConverter);
      string strLimit = UnitConvert(limit, strainSteelConverter);
      string signSymbol = Sign(strainSteelConverter);

      if (maxUnityCheck > limit)
      {
        message = string.Format("{0} > {1}{2}", strMaxUnityCheck, strLimit, signSymbol);
      }
      else
      {
        message = string.Format("{0} < {1}{2}", strMaxUnityCheck, strLimit, signSymbol);
      }

      return message;
    }

    /// <summary>
    /// Returns an empty string when Application.Current is null, instead of calling the converter.
    /// </summary>
    private static string UnitConvert(double value, IValueConverter unitConverter)
    {
      if (Application.Current != null)
        return unitConverter.Convert(value, typeof(string), null, Application.Current.Dispatcher.Thread.CurrentCulture).ToString();

      return string.Empty;
    }

    private static string Sign(IValueConverter unitConverter)
    {
      if (Application.Current != null)
      {
        // Asks the converter for its sign by passing "htmlSign" as the parameter. A reply of "-"
        // is turned into an empty string, so nothing is appended to the message.
        string value = unitConverter.Convert(1.0, typeof(string), "htmlSign", Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
        if (value == "-")
          value = "";

        return value;
      }

      return string.Empty;
    }
  }
}
