/*
 * Builds a five-column HTML protocol table listing checked sections with their member and
 * reinforced cross-section. Table() turns each incoming ISectionViewModel into a private row
 * adapter whose property names match the first argument of each column definition. It returns null
 * when the input yields no rows. The three text properties are stripped of control characters and
 * HTML-encoded, while check value and result pass through to their converters.
 */
using GALVENO.Results.Checks;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Windows;
using System.Web;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.UserControls.Services.ServiceProjectResult;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters
{
  public class HtmlBriefProtocolSections : HtmlTable
  {
    /// <summary>
    /// Enumerated on each Table() call, once per call.
    /// </summary>
    private IEnumerable<ISectionViewModel> actResult;

    public HtmlBriefProtocolSections(IEnumerable<ISectionViewModel> actResult, ResourceDictionary resources)
        : base(resources)
    {
      this.actResult = actResult;
    }

    public override SimpleTable Table()
    {
      // Star widths 20, 30, 20, 15 and 15 add up to 100, giving the member column the largest
      // share at 30%.
      var col1 = new TableColumnDefinition("Description", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.SectionName) { Width = new GridLength(20, GridUnitType.Star) };
      var col2 = new TableColumnDefinition("CheckMemberName", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Member) { Width = new GridLength(30, GridUnitType.Star) };
      var col3 = new TableColumnDefinition("ReinfSectionName", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ReinforcedCrossSection) { Width = new GridLength(20, GridUnitType.Star) };
      var col6 = new TableColumnDefinition("CheckValue", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Value, new CI.Common.UnitConverters.CheckValueConverter()) { Width = new GridLength(15, GridUnitType.Star) };
      var col4 = new TableColumnDefinition("Result", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultStatus, new CheckSmileImageConverter()) { Width = new GridLength(15, GridUnitType.Star) };

      var cols = new List<TableColumnDefinition>() { col1, col2, col3, col6, col4 };

      var list = new List<object>();
      foreach (var item in actResult)
      {
        list.Add(new HtmlBriefProtocolSectionsVM(item));
      }

      // No input items means no table: null is returned and must be handled by the caller.
      if (list.Count == 0)
      {
        return null;
      }

      return new SimpleTable(list, cols);
    }

    private class HtmlBriefProtocolSectionsVM
    {
        /// <summary>
        /// Set from an as-cast, so it is null whenever the item is not a SectionViewModel.
        /// </summary>
        private SectionViewModel section;

        public HtmlBriefProtocolSectionsVM(ISectionViewModel section)
        {
          // Input items must be SectionViewModel instances for the getters below to read their
          // values.
          this.section = section as SectionViewModel;
        }

        public string Description
      {
        get
        {
          // Stripping control characters before HTML-encoding keeps the section name readable as
          // plain text in the HTML protocol.
          return HttpUtility.HtmlEncode(Helpers.RemoveControlChars(section.Description));
        }
      }

        public string CheckMemberName
      {
        get
        {
          return HttpUtility.HtmlEncode(Helpers.RemoveControlChars(section.CheckMemberName));
        }
      }

        public string ReinfSectionName
      {
        get
        {
          // Cleaned and encoded like the other text columns.
          return HttpUtility.HtmlEncode(Helpers.RemoveControlChars(section.ReinfSectionName));
        }
      }

        public double CheckValue
      {
        get
        {
          return section.CheckValue;
        }
      }

        public CheckResult Result
      {
        get
        {
          return section.Result;
        }
      }
    }
  }
}
