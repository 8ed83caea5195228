/*
 * Produces the national code table in HTML on every data context change. It adds a label text,
 * then two rows from a ProjectDataViewModel: the code name and the design working life formatted
 * by ProjectDataConverter. Column widths of 160 and 250 pixels come from the first row's cells.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Properties;
using System;
using System.Text;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    public class HtmlTableCodeSIAData : HtmlProtocolChapter
    {
        public HtmlTableCodeSIAData()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var tableCode = sender as HtmlTableCodeSIAData;
            tableCode.SetItemsSource();
        }

        private void SetItemsSource()
        {

            // The national code label is added once as standalone text and once more inside the
            // table.
            AddText(GALVENO.UI.Services.Properties.Resources.NationalCode, null, false, 5);
            ProjectDataViewModel projectDataVM = DataContext as ProjectDataViewModel;

            StringBuilder htmlText = new StringBuilder(1000);
            htmlText.AppendLine("<div> <table>");
            htmlText.AppendLine("\t<tbody>");

            // Append without a line break keeps each row's cells together on one line of markup.
            htmlText.Append("\t\t<tr>");
            htmlText.AppendFormat("\t\t\t<td style=\"width: 160px\"> {0} </td>", GALVENO.UI.Services.Properties.Resources.NationalCode);
            htmlText.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", projectDataVM.CodeName);
            htmlText.Append("\t\t</tr>");

            // The converter receives the whole view model and picks the value through the
            // "DesignWorkingLife" parameter. If it returns null, the cell stays empty.
            var projectDataConverter = new ProjectDataConverter();
            htmlText.Append("\t\t<tr>");
            htmlText.AppendFormat("\t\t\t<td> {0} </td>", Properties.Resources.DesignWorkingLife);
            htmlText.AppendFormat("\t\t\t<td> {0} </td>", projectDataConverter.Convert(projectDataVM, null, "DesignWorkingLife", null));
            htmlText.Append("\t\t</tr>");
            htmlText.AppendLine("\t</tbody>");
            htmlText.AppendLine("</table></div>");
            AddText(htmlText.ToString());
        }
    }
}
