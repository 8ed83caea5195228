/*
 * Builds localized text and HTML pieces for check-result reports from a ConnItemReportModel.
 * WeldEvaluationText maps a weld evaluation mode to a resource string in the model's culture.
 * AddResultConnectionPictures appends one outer image div to the caller's StringBuilder. That div
 * holds the result pictures chosen by the model's setup flags, followed by optional gallery
 * pictures. The picture method also asks the model to create the screenshot files it links to.
 */
using ConModeler.ConnectionPlugIn;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.ConnectionBasicTypes.Data;
using System;
using System.Linq;
using System.Text;

namespace ConModeler.Report.HtmlReport.Common
{
    internal static class CheckResultsReportHelper
    {
        /// <summary>
        /// Gets result text of evaluation
        /// </summary>
        public static string WeldEvaluationText(WeldEvaluation ww, ConnItemReportModel model)
        {
            // Strings are read with model.RequiredCulture, so the text follows the report language
            // and not the thread culture.
            var resources = Properties.Resources.ResourceManager;
            // Any evaluation value other than the three handled cases leaves this empty, so the
            // caller receives an empty string.
            string weldEvaluationResultText = string.Empty;
            switch (ww)
            {
                case WeldEvaluation.MaximalValue:
                    weldEvaluationResultText = resources.GetString("MaximalValueWarning", model.RequiredCulture);
                    break;

                case WeldEvaluation.AverageValue:
                    weldEvaluationResultText = resources.GetString("AverageValueWarning", model.RequiredCulture);
                    break;

                case WeldEvaluation.PlasticApproach:
                    weldEvaluationResultText = resources.GetString("ApplyPlasticWeldElements", model.RequiredCulture);
                    break;
            }

            return weldEvaluationResultText;
        }

        /// <summary>
        /// Adds result images (visualization of results) to a report
        /// </summary>
        /// <param name="sb">the content of the report</param>
        /// <param name="model">the report model</param>
        public static void AddResultConnectionPictures(StringBuilder sb, ConnItemReportModel model)
        {
            // Since the second term is ResPTable alone, the block is entered whenever ResPTable is
            // set, or when ResGallery is set and gallery pictures exist; otherwise nothing at all
            // is appended.
            if (((model.Setup.ResPTable && model.Setup.ResPDrawingOverallCheck) ||
                (model.Setup.ResPTable) ||
                (model.Setup.ResPTable && model.Setup.ResPDrawingEqS) ||
                (model.Setup.ResGallery && model.LastGeneratedGalleryPictures != null))       // result pictures
                )
            {
                sb.AppendLine("<div class=\"image\">");

                // The hash of a fresh Guid, reinterpreted as unsigned, gives a numeric suffix so
                // picture file names from separate calls are unlikely to repeat.
                uint uniqueDiagramNr = (uint)Guid.NewGuid().GetHashCode();

                // The screenshot base name is created whenever the block is entered, including
                // when only the gallery is written; the image references below append suffixes
                // such as _Res03AXO.png to it.
                string fileName = model.CreateResultScreenShotOfConnection("pic" + uniqueDiagramNr);

                if (model.Setup.ResPTable && model.Setup.ResPDrawingOverallCheck)
                {
                    // Only the load-case name from the model is HTML-encoded; the resource caption
                    // is inserted as it stands.
                    string header = ConModeler.Properties.Resources.OverallCheck + ", " + System.Web.HttpUtility.HtmlEncode(model.GetExtremeLCName());

                    sb.AppendLine("<div class='nobreak'>");     // avoid page break between image and table
                    sb.AppendLine("<table align='center' class=\"nogrid\">");
                    sb.AppendLine("<tr>");
                    // Each picture row pairs the axonometric image with its legend: the overall
                    // check uses the Res03 pair, strain uses Res01 and equivalent stress uses
                    // Res02, and the sections are written in that order.
                    sb.AppendFormat("<td>{0}</td>\r\n", PrideZa.ReportTools.ProtocolHelpers.WriteImg(fileName + "_Res03AXO.png", header));
                    sb.AppendFormat("<td>{0}</td>\r\n", PrideZa.ReportTools.ProtocolHelpers.WriteImg(fileName + "_Res03Legend.png", "", "Legend"));
                    sb.AppendLine("</tr>");
                    sb.Append("</table>");
                    sb.AppendFormat("<br /><span>{0}</span> <br/>", header);

                    sb.AppendLine("</div>");
                }

                // Strain pictures depend only on ResPTable, so they appear whenever either of the
                // other table-driven sections does.
                if (model.Setup.ResPTable)
                {
                    string header = ConModeler.Properties.Resources.StrainCheck + ", " + System.Web.HttpUtility.HtmlEncode(model.GetExtremeLCName());

                    sb.AppendLine("<div class='nobreak'>");
                    sb.AppendLine("<table align='center' class=\"nogrid\">");
                    sb.AppendLine("<tr>");
                    sb.AppendFormat("<td>{0}</td>\r\n", PrideZa.ReportTools.ProtocolHelpers.WriteImg(fileName + "_Res01AXO.png", header));
                    sb.AppendFormat("<td>{0}</td>\r\n", PrideZa.ReportTools.ProtocolHelpers.WriteImg(fileName + "_Res01Legend.png", "", "Legend"));
                    sb.AppendLine("</tr>");
                    sb.Append("</table>");
                    sb.AppendFormat("<br /><span>{0}</span>", header);
                    sb.AppendLine("</div>");
                }

                if (model.Setup.ResPTable && model.Setup.ResPDrawingEqS)
                {
                    string header = ConModeler.Properties.Resources.EquivalentStress + ", " + System.Web.HttpUtility.HtmlEncode(model.GetExtremeLCName());

                    sb.AppendLine("<div class='nobreak'>");
                    sb.AppendLine("<table align='center' class=\"nogrid\">");
                    sb.AppendLine("<tr>");
                    sb.AppendFormat("<td>{0}</td>\r\n", PrideZa.ReportTools.ProtocolHelpers.WriteImg(fileName + "_Res02AXO.png", header));
                    sb.AppendFormat("<td>{0}</td>\r\n", PrideZa.ReportTools.ProtocolHelpers.WriteImg(fileName + "_Res02Legend.png", "", "Legend"));
                    sb.AppendLine("</tr>");
                    sb.Append("</table>");
                    sb.AppendFormat("<br /><span>{0}</span>", header);
                    sb.AppendLine("</div>");
                }

                //  write gallery
                if (model.Setup.ResGallery && model.LastGeneratedGalleryPictures != null)
                {
                    // Item1 is the image path and Item2 an optional caption, written only when it
                    // has non-whitespace text and HTML-encoded before insertion.
                    foreach (Tuple<string, string> item in model.LastGeneratedGalleryPictures)
                    {
                        sb.Append("<div align='center' style='white-space:nowrap;'>");
                        sb.Append(PrideZa.ReportTools.ProtocolHelpers.WriteImg(item.Item1));
                        if (!string.IsNullOrWhiteSpace(item.Item2))
                        {
                            sb.AppendLine(string.Format("<br/> <span>{0}</span>", System.Web.HttpUtility.HtmlEncode(item.Item2)));
                        }
                        sb.Append("</div>");
                    }
                }

                // Closes the outer image div after all picture sections.
                sb.AppendLine("</div>");
            }
        }
    }
}
