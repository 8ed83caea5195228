/*
 * Renders the section identification table as HTML whenever the data context becomes a
 * SectionInfoVM. It shows the member name and the reinforced cross-section name, plus a check age
 * row only when Time has a value. The Helpers alias selects the presentation Helpers, whose
 * RemoveControlChars cleans each name before HtmlEncode.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Text;
using System.Web;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    using Helpers = GALVENO.ConcServicePresentation.Presenters.Helpers;
    public class HtmlTableSectionInfo : HtmlProtocolChapter
    {

        public HtmlTableSectionInfo()
        {
            DataContextChanged += OnDataContextChanged;

        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var chapterModel = sender as HtmlTableSectionInfo;
            chapterModel.SetItemsSource();
        }

        private void SetItemsSource()
        {
            SingleCheckProject.SectionInfoVM dataContext = DataContext as SingleCheckProject.SectionInfoVM;
            // Other contexts, including null, add nothing.
            if (dataContext == null)
                return;


            StringBuilder htmlText = new StringBuilder(1000);
            htmlText.AppendLine("<div> <table>");
            htmlText.AppendLine("\t<tbody>");

            htmlText.Append("\t\t<tr>");
            htmlText.AppendFormat("\t\t\t<td style=\"width: 160px\"> {0} </td>", Properties.Resources.Member);
            htmlText.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", HttpUtility.HtmlEncode(Helpers.RemoveControlChars(dataContext.MemberName)));
            htmlText.Append("\t\t</tr>");

            htmlText.Append("\t\t<tr>");
            htmlText.AppendFormat("\t\t\t<td> {0} </td>", Properties.Resources.ReinforcedCrossSection);
            htmlText.AppendFormat("\t\t\t<td> {0} </td>", HttpUtility.HtmlEncode(Helpers.RemoveControlChars(dataContext.ReinfSectionName)));
            htmlText.Append("\t\t</tr>");


            // A null Time omits the whole row rather than printing an empty age.
            if(dataContext.Time.HasValue)
            {
                htmlText.Append("\t\t<tr>");
                htmlText.AppendFormat("\t\t\t<td> {0} </td>", Properties.Resources.CheckAge);
                var converter = new CI.Common.UnitConverters.TimeConverter();
                // The first placeholder holds the converted time. The second asks the same
                // converter for the unit sign alone, by passing "signOnly" with the value 1.0. If
                // the first conversion does not return a string, the cell shows only the sign.
                htmlText.AppendFormat("\t\t\t<td> {0} {1} </td>", converter.Convert(dataContext.Time, typeof(double), null, null) as string, converter.Convert(1.0, typeof(string), "signOnly", null));
                htmlText.Append("\t\t</tr>");
            }
            htmlText.AppendLine("\t</tbody>");
            htmlText.AppendLine("</table></div>");
            AddText(htmlText.ToString());
        }
    }
}
