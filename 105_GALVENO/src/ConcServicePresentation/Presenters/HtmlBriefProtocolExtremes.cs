/*
 * Builds a four-column HTML protocol table of section extremes. Table() wraps each incoming
 * section view model in a private row adapter and returns null when there are no rows. Each
 * adapter's property names match the first argument of a column definition. The adapter cleans and
 * HTML-encodes the description text, and passes time, check value and result through unchanged for
 * the column converters to format.
 */
using GALVENO.Results.Checks;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Windows;
using System.Web;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters
{
  public class HtmlBriefProtocolExtremes : HtmlTable
  {
    /// <summary>
    /// Enumerated afresh on each Table() call, so the rows reflect the sequence's items at that
    /// moment.
    /// </summary>
    private IEnumerable<ISectionViewModel> actResult;

    public HtmlBriefProtocolExtremes(IEnumerable<ISectionViewModel> actResult, ResourceDictionary resources)
        : base(resources)
    {
      this.actResult = actResult;
    }

    public override SimpleTable Table()
    {
      // Star widths 55, 15, 15 and 15 add up to 100, so the description takes 55% of the table
      // width and each other column 15%.
      var col1 = new TableColumnDefinition("Description", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ExtremeName) { Width = new GridLength(55, GridUnitType.Star) };
      var col2 = new TableColumnDefinition("Time", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Time, new CI.Common.UnitConverters.TimeConverter()) { Width = new GridLength(15, GridUnitType.Star) };
      var col6 = new TableColumnDefinition("CheckValue", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Value, new CI.Common.UnitConverters.CheckValueConverter()) { Width = new GridLength(15, GridUnitType.Star) };
      var col4 = new TableColumnDefinition("Result", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultStatus, new CheckSmileImageConverter()) { Width = new GridLength(15, GridUnitType.Star) };

      var cols = new List<TableColumnDefinition>() { col1, col2, col6, col4 };

      var list = new List<object>();
      foreach (var item in actResult)
      {
        list.Add(new HtmlBriefProtocolExtremesVM(item));
      }

      // A null return means there is no table at all, so callers must handle null rather than an
      // empty table.
      if (list.Count == 0)
      {
        return null;
      }

      return new SimpleTable(list, cols);
    }

    private class HtmlBriefProtocolExtremesVM
    {
      private SectionExtremeViewModel extreme;
      public HtmlBriefProtocolExtremesVM(ISectionViewModel extreme)
      {
        // Items must be SectionExtremeViewModel instances; for any other ISectionViewModel the
        // cast leaves this field null.
        this.extreme = extreme as SectionExtremeViewModel;
      }

      public string Description
      {
        get
        {
          // Control characters are removed first, then the text is HTML-encoded so characters such
          // as < and & show literally in the protocol.
          return HttpUtility.HtmlEncode(Helpers.RemoveControlChars(extreme.Description));
        }
      }

      public double Time
      {
        get
        {
          return extreme.Time;
        }
      }

      public double CheckValue
      {
        get
        {
          return extreme.CheckValue;
        }
      }

      public CheckResult Result
      {
        get
        {
          return extreme.Result;
        }
      }
    }
  }
}
