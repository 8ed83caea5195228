/*
 * Renders the project identification table as HTML whenever the data context changes to a
 * ProjectDataViewModel. It holds the name, the optional number and description, the author, the
 * creation date and, unless ixvolix is set, the running assembly's version. Each text value passes
 * through Helpers.RemoveControlChars and then HttpUtility.HtmlEncode before it goes into a cell.
 * The finished markup reaches AddText as a single piece.
 */
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Properties;
using System;
using System.Reflection;
using System.Text;
using System.Web;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    public class HtmlTableProjectData : HtmlProtocolChapter
    {
        /// <summary>
        /// When ixvolix is true, the version row is left out of the table.
        /// </summary>
        private readonly bool ixvolix;

        /// <summary>
        /// The flag is stored before the handler is attached, and the field is readonly, so one
        /// instance keeps the same row layout for every context.
        /// </summary>
        public HtmlTableProjectData(bool ixvolix)
        {
            this.ixvolix = ixvolix;
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var tableDesignInfo = sender as HtmlTableProjectData;
            tableDesignInfo.SetItemsSource();

        }

        private void SetItemsSource()
        {
            ProjectDataViewModel projectDataVM = DataContext as ProjectDataViewModel;
            // Any other context, including null, adds nothing.
            if (projectDataVM == null)
                return;

            StringBuilder htmlText = new StringBuilder(1000);
            // The nogrid class marks this table apart from the code and section tables. The first
            // row's widths set the two columns for all later rows.
            htmlText.AppendLine("<div> <table class=\"nogrid\">");
            htmlText.AppendLine("\t<tbody>");

            htmlText.Append("\t\t<tr>");
            htmlText.AppendFormat("\t\t\t<td style=\"width: 160px\"> {0} </td>", GALVENO.UI.Services.Properties.Resources.ProjectName);
            // Control characters are stripped first, then encoding turns characters such as < or &
            // in a name into visible text instead of markup.
            htmlText.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", HttpUtility.HtmlEncode(Helpers.RemoveControlChars(projectDataVM.ProjectName)));
            htmlText.Append("\t\t</tr>");

            // Number and description rows are dropped when the value is null or empty; the name,
            // author and date rows are always written, even if their value is empty.
            if (!String.IsNullOrEmpty(projectDataVM.ProjectNo))
            {
                htmlText.Append("\t\t<tr>");
                htmlText.AppendFormat("\t\t\t<td> {0} </td>", GALVENO.UI.Services.Properties.Resources.ProjectNumber);
                htmlText.AppendFormat("\t\t\t<td> {0} </td>", HttpUtility.HtmlEncode(Helpers.RemoveControlChars(projectDataVM.ProjectNo)));
                htmlText.Append("\t\t</tr>");
            }

            if (!String.IsNullOrEmpty(projectDataVM.Description))
            {
                htmlText.Append("\t\t<tr>");
                htmlText.AppendFormat("\t\t\t<td> {0} </td>", GALVENO.UI.Services.Properties.Resources.Description);
                htmlText.AppendFormat("\t\t\t<td> {0} </td>", HttpUtility.HtmlEncode(Helpers.RemoveControlChars(projectDataVM.Description)));
                htmlText.Append("\t\t</tr>");
            }

            htmlText.Append("\t\t<tr>");
            htmlText.AppendFormat("\t\t\t<td> {0} </td>", GALVENO.UI.Services.Properties.Resources.Author);
            htmlText.AppendFormat("\t\t\t<td> {0} </td>", HttpUtility.HtmlEncode(Helpers.RemoveControlChars(projectDataVM.Author)));
            htmlText.Append("\t\t</tr>");

            htmlText.Append("\t\t<tr>");
            htmlText.AppendFormat("\t\t\t<td> {0} </td>", GALVENO.UI.Services.Properties.Resources.DateOfCreate);
            htmlText.AppendFormat("\t\t\t<td> {0} </td>", HttpUtility.HtmlEncode(Helpers.RemoveControlChars(projectDataVM.DateOfCreateShort)));
            htmlText.Append("\t\t</tr>");

            if (!ixvolix)
            {
                htmlText.Append("\t\t<tr>");
                htmlText.AppendFormat("\t\t\t<td> {0} </td>", GALVENO.UI.Services.Properties.Resources.Version);
                // This is the version of the assembly that contains this code, not anything read
                // from the project.
                htmlText.AppendFormat("\t\t\t<td> {0} </td>", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                htmlText.Append("\t\t</tr>");
            }

            htmlText.AppendLine("\t</tbody>");
            htmlText.AppendLine("</table></div>");
            AddText(htmlText.ToString());
        }
    }
}
