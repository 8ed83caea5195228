/*
 * Holds From, To and Msg text, two optional dates and a Valid flag. CopySymbol reads the current
 * time and parses two date strings into the date properties through ParseDate. It may then adjust
 * the second date, clear a flag, and set the flag again only if neither date check against the
 * current time returns early. ParseDate tries two cached formats and gives null when the text fits
 * neither.
 */
using System;
using System.Diagnostics;

namespace PlugIn.ConcreteService
{
  internal partial class PathInvoker
  {
    internal string From { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }
    
    internal string To { [DebuggerNonUserCode, DebuggerStepThrough] get; [DebuggerNonUserCode, DebuggerStepThrough] set; }

    internal string Msg { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    internal DateTime? FromDate { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    internal DateTime? ToDate { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    internal bool Valid { [DebuggerStepThrough, DebuggerNonUserCode] get; [DebuggerStepThrough, DebuggerNonUserCode] set; }

    [DebuggerStepThrough, DebuggerNonUserCode]
    internal void CopySymbol()
    {
      // Read once so both checks below compare against the same instant.
      DateTime now = EditorTable.SelectOptions();
      StreamProvider.SelectOptions(this, ParseDate(ReferenceManager.SelectOptions(this)));
      PackageHelper.SelectOptions(this, ParseDate(MethodOptions.SelectOptions(this)));

      DateTime? date = DeviceResolver.SelectOptions(this);
      // When DialogDesigner accepts the date, it is replaced by a value derived via
      // ActivityFactory with 1 and ProjectSerializer with -1, the same derivation Bitmap applies
      // to its entries.
      if (DialogDesigner.SelectOptions(ref date))
      {
        date = DeviceResolver.SelectOptions(this);
        DateTime day = AssistantDesigner.SelectOptions(ref date);
        day = ActivityFactory.SelectOptions(ref day, 1d);
        PackageHelper.SelectOptions(this, new DateTime?(ProjectSerializer.SelectOptions(ref day, -1d)));
      }

      // Cleared before the checks so that either early return leaves the flag false.
      LineList.SelectOptions(this, false);
      date = DriveHelper.SelectOptions(this);
      if (DialogDesigner.SelectOptions(ref date) && !MenuLoader.SelectOptions(AssistantDesigner.SelectOptions(ref date), now))
      {
        return;
      }

      date = DeviceResolver.SelectOptions(this);
      if (DialogDesigner.SelectOptions(ref date) && !ControlFactory.SelectOptions(AssistantDesigner.SelectOptions(ref date), now))
      {
        return;
      }

      // Reached only when neither check returned early.
      LineList.SelectOptions(this, true);
    }
    
    [DebuggerNonUserCode, DebuggerStepThrough]
    private DateTime? ParseDate(string text)
    {
      IFormatProvider culture = MemoryOptions.SelectOptions(MenuItemStack.SelectOptions());

      DateTime? result;
      result = null;
      ClientTable decoder = new ClientTable();

      string input = text;
      string[] formats = new string[2];
      formats[0] = decoder.CleanAspect(PathInvoker.aj.FirstFormat ?? (PathInvoker.aj.FirstFormat = new Func<byte[]>(PathInvoker.aj.Instance.CleanAspect)), 6, '\0');
      formats[1] = decoder.CleanAspect(PathInvoker.aj.SecondFormat ?? (PathInvoker.aj.SecondFormat = new Func<byte[]>(PathInvoker.aj.Instance.SelectOptions)), 6, '\0');

      DateTime parsed = default(DateTime);
      // A text that fits neither format leaves result null, which CopySymbol stores as is.
      if (ConnectionProvider.SelectOptions(input, formats, culture, System.Globalization.DateTimeStyles.AdjustToUniversal, ref parsed))
      {
        DialogProvider.SelectOptions(ref result, parsed);
      }

      return result;
    }

    [Serializable]
    internal sealed partial class aj
    {
      /// <summary>
      /// Filled on first use by ParseDate, so each format delegate is built once and then shared by
      /// all instances.
      /// </summary>
      public static Func<byte[]> FirstFormat;
      public static Func<byte[]> SecondFormat;
      public static readonly aj Instance = SolutionInfo.SelectOptions();
    }
  }
}
