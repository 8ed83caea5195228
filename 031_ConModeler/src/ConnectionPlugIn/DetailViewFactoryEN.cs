/*
 * Builds the HTML fragments for EN check results and the page scaffolding they sit in. The result
 * methods stack one table row per equation, each rendered by CheckEquationsFactory.Equation from
 * the result record, and wrap the rows in Table. Row and Cell are plain string envelopes that the
 * AISC and CAN factories also use. HtmlHeader composes an XHTML head with KaTeX links, inline CSS,
 * a load script and the shared style, leaving body open for HtmlEnding to close. ResultDetails
 * instead wraps the record's preformatted Form text.
 */
using CI.MathTools;
using SyneLin.ConnectionCalculator;
using System;
using System.Text;
using GALVENO.UI.Common.ViewBox2D;
using ConModeler.Report.HtmlReport;
using System.Web;
using System.IO;
using System.Reflection;
using PrideZa.ReportTools;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace ConModeler.ConnectionPlugIn
{
    public class DetailViewFactoryEN
    {
        public DetailViewFactoryEN()
        {
        }

        #region Bolt
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string BoltChekResultDetails(BoltCheckResData r)
        {
            // Seven rows in fixed order: Tab34_FtRd_bolt, Tab34_BpRd, Tab34_FvRd_bolt, Tab34_FbRd,
            // Intrc_Utts, Intrc_Utt and Intrc_Uts2. The rows are joined with + into one string
            // before Table wraps them, and every Equation call gets true as its third argument.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Tab34_FtRd_bolt,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(CheckEquationsFactory.EqEN.Tab34_BpRd,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Tab34_FvRd_bolt,
                        r, true))) +
                DetailViewFactoryEN.Row(
                DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Tab34_FbRd,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Utts,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Utt,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Uts2,
                        r, true)))));
                        
            sb.AppendLine("<br/>");
            return sb.ToString();
        }

     



        /// <summary>
        /// Five rows. Compared with BoltChekResultDetails, Art39_FsRd replaces Tab34_FvRd_bolt and
        /// Tab34_FbRd. The rows close with Intrc_Utt and Intrc_Uts instead of Intrc_Utts, Intrc_Utt
        /// and Intrc_Uts2.
        /// </summary>
        public static string PreloadedBoltChekResultDetails(BoltCheckResData r)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Tab34_FtRd_bolt,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Tab34_BpRd,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Art39_FsRd,
                        r, true))) +
                DetailViewFactoryEN.Row(
                DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Utt,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Uts,
                        r, true)))));

            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion

        #region Anchor
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string AnchorChekResultDetails(BoltCheckResData r)
        {
            // The layout depends on r.AnchorShear, which the AISC anchor shear setters set to
            // true. A record on which it was never set true gets the five-row list.
            StringBuilder sb = new StringBuilder();

            // Eleven rows: Tab34_FtRd_bolt, Tab34_BpRd, ETAG_5224_NRdc, Nrdp, ETAG_5232_Vrds,
            // Tab34_FbRd, ETAG_5234_Vrdc, ETAG_5233_Vrdcp, ETAG_524_InteractUtts, Intrc_Utt and
            // Intrc_Uts2. Grouting is not consulted, so anchors with and without a lever arm share
            // this list.
            if (r.AnchorShear)
            {
                sb.AppendLine(DetailViewFactoryEN.Table(
                    DetailViewFactoryEN.Row(
                        DetailViewFactoryEN.Cell(
                            CheckEquationsFactory.Equation(
                            CheckEquationsFactory.EqEN.Tab34_FtRd_bolt,
                            r, true))) +
                    DetailViewFactoryEN.Row(
                        DetailViewFactoryEN.Cell(
                            CheckEquationsFactory.Equation(
                            CheckEquationsFactory.EqEN.Tab34_BpRd,
                            r, true))) +
                    DetailViewFactoryEN.Row(
                        DetailViewFactoryEN.Cell(
                            CheckEquationsFactory.Equation(
                            CheckEquationsFactory.EqEN.ETAG_5224_NRdc,
                            r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Nrdp,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.ETAG_5232_Vrds,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Tab34_FbRd,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.ETAG_5234_Vrdc,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.ETAG_5233_Vrdcp,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.ETAG_524_InteractUtts,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Utt,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Uts2,
                        r, true)))));
            }
            else
            {
                // Five rows: Tab34_FtRd_bolt, ETAG_5224_NRdc, Nrdp, Tab34_BpRd and Intrc_Utt.
                // Tab34_BpRd is fourth here but second in the shear branch, so the two lists share
                // only their first row in position.
                sb.AppendLine(DetailViewFactoryEN.Table(
                    DetailViewFactoryEN.Row(
                        DetailViewFactoryEN.Cell(
                            CheckEquationsFactory.Equation(
                            CheckEquationsFactory.EqEN.Tab34_FtRd_bolt,
                            r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.ETAG_5224_NRdc,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Nrdp,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Tab34_BpRd,
                        r, true))) +
                    DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Utt,
                        r, true)))));
            }

            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion

        #region Welds
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string WeldChekResultDetails(WeldCheckResData r)
        {
            // Two rows, Art4532_41 then Intrc_Ut_Weld, in the same single-table layout as the bolt
            // methods.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Art4532_41,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Ut_Weld,
                        r, true)))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion

        #region Concrete block
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string ConcreteBlockResultDetails(ConcreteBlockCheckResData r)
        {
            // Two rows, ConcreteBlock then Intrc_Ut_CrtBlock; the Equation calls receive the
            // concrete block record.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.ConcreteBlock,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Ut_CrtBlock,
                        r, true)))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion

        #region Base plate
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string BasePlateResultDetails(BasePlateShearCheckResData r)
        {
            // Two rows, BasePlate then Intrc_Ut_BasePlate, built from the base plate shear record.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.BasePlate,
                        r, true))) +
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        CheckEquationsFactory.Equation(
                        CheckEquationsFactory.EqEN.Intrc_Ut_BasePlate,
                        r, true)))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion

        #region HTML
        /// <summary>
        /// Returns markup up to and including the opening body tag, to be closed by HtmlEnding. The
        /// order is meta tags, KaTeX links with inline CSS, the load script, then the style from
        /// ProtocolHelpersCs. Because that style comes last, its rules follow the inline CSS in the
        /// cascade.
        /// </summary>
        public static string HtmlHeader()
        {
            var style = ProtocolHelpersCs.GetStyle();
            return
@"
<?xml version=""1.0"" encoding=""utf-8""?>
<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd""[]>
<html xmlns=""http://www.w3.org/1999/xhtml"">
<head>
<meta http-equiv=""X-UA-Compatible"" content=""IE=9"" />
<meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />
<meta name=""copyright"" content=""© 2017 Example Structures"" />
" +
LinksPartOfHeader() +
ScriptsPartOfHeader() +
style +
@"</head>
<body>";
        }

        public static string LinksPartOfHeader()
        {
            string pluginFolderPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetAssembly(typeof(ConModeler.ConnectionPlugIn.DetailViewFactoryEN)).Location);
            pluginFolderPath = ProtocolHelpers.EscapeUrl(pluginFolderPath);
            pluginFolderPath = pluginFolderPath + "/katex";

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<link rel='stylesheet' type='text/css' href='file:///{0}\\katex.min.css' />", pluginFolderPath).AppendLine();
            sb.AppendFormat("<script type='text/javascript' src='file:///{0}\\katex.min.js'></script>", pluginFolderPath).AppendLine();
            // On screen, html and body fill the height and html is a centered table with a light
            // grey background around a white body cell; for print the background is white. The
            // nodot class removes list bullets and is applied by the script from
            // ScriptsPartOfHeader.
            sb.AppendLine("<style type='text/css'>");
            sb.AppendLine("\t@media screen{");
            sb.AppendLine("\thtml, body {");
            sb.AppendLine("\theight: 100%;");
            sb.AppendLine("}");
            sb.AppendLine("html {");
            sb.AppendLine("\tdisplay: table;");
            sb.AppendLine("\tmargin: auto;");
            sb.AppendLine("\tbackground-color:#d8d8d8;");
            sb.AppendLine("}");
            sb.AppendLine("body {");
            sb.AppendLine("\tdisplay: table-cell;");
            sb.AppendLine("\tbackground-color:#ffffff;");
            sb.AppendLine("}");
            sb.AppendLine("}");
            sb.AppendLine("\t@media print{");
            sb.AppendLine("html {");
            sb.AppendLine("\tdisplay: table;");
            sb.AppendLine("\tmargin: auto;");
            sb.AppendLine("\tbackground-color:white");
            sb.AppendLine("}");
            sb.AppendLine("}");
            sb.AppendLine(".nodot {");
            sb.AppendLine("list-style-type: none;");
            sb.AppendLine("}");
            sb.AppendLine("</style>");
            // auto-render is loaded after katex.min.js, which it builds on. The
            // renderMathInElement call in the load script comes from this file.
            sb.AppendFormat("<script type='text/javascript' src='file:///{0}\\contrib\\auto-render.min.js'></script>", pluginFolderPath).AppendLine();
            return sb.ToString();
        }

        private static string ScriptsPartOfHeader()
        {
            // The script runs after the DOM loads, using attachEvent on onreadystatechange where
            // addEventListener is not a function. Both branches first tag list items that contain
            // a nested UL with nodot. They then render math between \( \) and \[ \] in the body,
            // both in display mode.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<script type='text/javascript'>");
            sb.AppendLine("\tif (typeof document.addEventListener === 'function') {");
            sb.AppendLine("\t\tdocument.addEventListener('DOMContentLoaded', function () {");
            sb.AppendLine("\t\t\tdisbaleLIDotInNestedList()");
            sb.AppendLine("\t\t\trenderMathInElement(document.body, [{ left: '\\(', right: '\\)', display: true }, { left: '\\[', right: '\\]', display: true }]);");
            sb.AppendLine("\t\t});");
            sb.AppendLine("\t} else {");
            sb.AppendLine("\t\tdocument.attachEvent('onreadystatechange', function () {");
            sb.AppendLine("\t\t\tdisbaleLIDotInNestedList()");
            sb.AppendLine("\t\t\trenderMathInElement(document.body, [{ left: '\\(', right: '\\)', display: true }, { left: '\\[', right: '\\]', display: true }]);");
            sb.AppendLine("\t\t});");
            sb.AppendLine("\t}");
            sb.AppendLine("function disbaleLIDotInNestedList(){");
            sb.AppendLine("\tvar lis = document.getElementsByTagName(\"LI\");");
            sb.AppendLine("\tfor (i = 0; i < lis.length; i++){");
            // The inner loop breaks at the first UL child, so an item is tagged once however many
            // nested lists it holds.
            sb.AppendLine("\t\tfor (j = 0; j < lis[i].children.length; j++){");
            sb.AppendLine("\t\t\tif (lis[i].children[j].tagName == \"UL\"){");
            sb.AppendLine("\t\t\t\tlis[i].classList.remove(\"nodot\");");
            sb.AppendLine("\t\t\t\tlis[i].classList.add(\"nodot\");");
            sb.AppendLine("\t\t\t\tbreak;");
            sb.AppendLine("\t\t\t}");
            sb.AppendLine("\t\t}");
            sb.AppendLine("\t}");
            sb.AppendLine("}");
            sb.AppendLine("</script>");
            return sb.ToString();
        }

        public static string HtmlEnding()
        {
            // Closes the body and html elements left open by HtmlHeader.
            return "</body> </html>";
        }
        #endregion
        #region HTML

        /// <summary>
        /// Builds HTML with a table envelope
        /// </summary>
        /// <param name="tblContent"></param>
        /// <returns></returns>
        public static string Table(string tblContent)
        {
            // Content is inserted as is, because callers pass markup. Table(Row(Cell("a"))) gives
            // <table cellpadding="5px" class="nogrid"><tr><td>a</td></tr></table>; Row and Cell
            // below add only their tags.
            return "<table cellpadding=\"5px\"" + " class=\"nogrid\">" + tblContent + "</table>";
        }
        /// <summary>
        /// Builds HTML with row envelope
        /// </summary>
        /// <param name="cells"></param>
        /// <returns></returns>
        public static string Row(string cells)
        {
            return "<tr>" + cells + "</tr>";
        }
        /// <summary>
        /// Builds HTMl with cell envelope
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string Cell(string content)
        {
            return "<td>" + content + "</td>";
        }
        #endregion

        #region Detailed form

        #region Common
        public static string ResultDetails(BoltCheckResData r)
        {
            // No equations are rendered here, only r.Form. The markup equals what the AISC and CAN
            // factories return for a bolt record, not what BoltChekResultDetails returns.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(
                        r.Form))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion
        #endregion
    }
}
