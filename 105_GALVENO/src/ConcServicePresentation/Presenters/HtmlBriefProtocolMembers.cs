/*
 * Builds a five-column HTML protocol table of design members with their extreme section. Table()
 * wraps each MemberExtremeViewModel in a private row adapter whose property names match the first
 * argument of each column definition. It returns null instead of a table when the list is empty.
 * The adapter cleans and encodes the two text columns. It passes the section count, check value
 * and result through, leaving the result and check value to the column converters.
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
using Res = PrideZa.Translation.Resources;
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters
{
  public class HtmlBriefProtocolMembers : HtmlTable
  {
    /// <summary>
    /// Read once per Table() call; the list is enumerated in order, so row order follows list
    /// order.
    /// </summary>
    private IList<MemberExtremeViewModel> actResult;

    public HtmlBriefProtocolMembers(IList<MemberExtremeViewModel> actResult, ResourceDictionary resources)
        : base(resources)
    {
      this.actResult = actResult;
    }

    public override SimpleTable Table()
    {
      // Star widths 30, 20, 20, 15 and 15 add up to 100, so the member name takes 30% of the
      // width.
      TableColumnDefinition col1 = new TableColumnDefinition("CheckMemberName", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.DesignMember) { Width = new GridLength(30, GridUnitType.Star) };
      // The section-count and section-name columns have no converter, so their values are shown as
      // the adapter returns them.
      TableColumnDefinition col2 = new TableColumnDefinition("NumberOfSections", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.SectionNumber) { Width = new GridLength(20, GridUnitType.Star) };
      TableColumnDefinition col3 = new TableColumnDefinition("ExtremeSectionName", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ExtremeSectionName) { Width = new GridLength(20, GridUnitType.Star) };
      TableColumnDefinition col6 = new TableColumnDefinition("CheckValue", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Value, new CI.Common.UnitConverters.CheckValueConverter()) { Width = new GridLength(15, GridUnitType.Star) };
      TableColumnDefinition col4 = new TableColumnDefinition("Result", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultStatus, new CheckSmileImageConverter()) { Width = new GridLength(15, GridUnitType.Star) };

      var cols = new List<TableColumnDefinition>() { col1, col2, col3, col6, col4 };

      var list = new List<object>();
      foreach (var item in actResult)
      {
        list.Add(new HtmlBriefProtocolMembersVM(item));
      }

      // An empty member list yields null, not an empty table; callers must check for null.
      if (list.Count == 0)
      {
        return null;
      }

      return new SimpleTable(list, cols);
    }

    private class HtmlBriefProtocolMembersVM
    {
        private MemberExtremeViewModel memberVM;

        public HtmlBriefProtocolMembersVM(MemberExtremeViewModel memberVM)
        {
        this.memberVM = memberVM;
        }

      public string CheckMemberName
      {
        get
        {
          // Control characters are stripped before HTML-encoding, so the name renders as literal
          // text in the HTML output.
          return HttpUtility.HtmlEncode(Helpers.RemoveControlChars(memberVM.CheckMemberName));
        }
      }

      public int NumberOfSections
      {
        get
        {
          // Passed through as an int; this column has no converter.
          return memberVM.NumberOfSections;
        }
      }

      public string ExtremeSectionName
      {
        get
        {
          // Cleaned and encoded the same way as the member name.
          return HttpUtility.HtmlEncode(Helpers.RemoveControlChars(memberVM.ExtremeSectionName));
        }
      }

      public double CheckValue
      {
        get
        {
          return memberVM.CheckValue;
        }
      }

      public CheckResult Result
      {
        get
        {
          return memberVM.Result;
        }
      }
    }
  }
}
