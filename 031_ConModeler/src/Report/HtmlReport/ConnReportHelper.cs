/*
 * Turns a 2D scene into a PNG image and writes the HTML pieces used by connection reports. The
 * image methods build an off-screen WPF grid holding a two-scene control, lay it out by hand,
 * stamp a trial or student watermark when the matching runtime flag is set, and render the grid
 * into a file or stream. The static text helpers append table rows, header rows, anchors and
 * resistance labels straight into a shared StringBuilder. The caller must close each table these
 * helpers open, and rows are only valid between such an opening and its closing tag.
 */
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.Report.HtmlReport
{
    public class ConnReportHelper
    {
        public ConnReportHelper()
        {
        }

        /// <summary>
        /// Opens a new file and hands its stream to the stream overload, so the PNG bytes go
        /// straight to disk.
        /// </summary>
        internal static void CreatePNGFileFromScene2D(CI.SceneDrw2D.Scene2D scene, double pictWidth, double pictHeight, string outFileName)
        {
            // FileMode.CreateNew makes this throw an IOException when the file already exists, so
            // callers must pick a free name or delete the old file first.
            using (var stream = new System.IO.FileStream(outFileName, System.IO.FileMode.CreateNew))
            {
                CreatePNGFileFromScene2D(scene, pictWidth, pictHeight, stream);
                stream.Close();
            }
        }

        /// <summary>
        /// Renders the scene at the requested size into the given stream; the stream stays open for
        /// the caller, because only the file overload disposes one.
        /// </summary>
        internal static void CreatePNGFileFromScene2D(CI.SceneDrw2D.Scene2D scene, double pictWidth, double pictHeight, System.IO.Stream stream)
        {
            // The grid is never placed in a window, so nothing lays it out automatically; every
            // layout step below has to be called explicitly.
            var grid = new Grid();

            var controlPanel = new CI.ControlLibraryWpf.Controls.TwoScene2DControl();
            controlPanel.Margin = new Thickness(0);
            grid.Children.Add(controlPanel);

            grid.Width = pictWidth;
            grid.Height = pictHeight;

            // Measure and Arrange give the grid and the control a real size, without which the
            // bitmap would render as zero by zero.
            grid.Measure(new Size(pictWidth, pictHeight));
            System.Windows.Rect arrangeRect = new System.Windows.Rect(new System.Windows.Size(pictWidth, pictHeight));
            grid.Arrange(arrangeRect);

            // The trial check runs first, so when both flags are set the trial watermark wins and
            // the student one is never applied.
            if (IsTrialVersion())
            {
                controlPanel.LeftPresenter.WaterMark = ConModeler.Properties.Resources.TrialVersion;
                controlPanel.RightPresenter.WaterMark = ConModeler.Properties.Resources.TrialVersion;

            }
            else if (IsStudentsVersion())
            {
                controlPanel.LeftPresenter.WaterMark = ConModeler.Properties.Resources.StudentVersion;
                controlPanel.RightPresenter.WaterMark = ConModeler.Properties.Resources.StudentVersion;
            }

            controlPanel.SceneLeft = scene;

            // Make only left scene visible, split = 0 - left scene only
            // Make only right scene visible, split = 1 - right scene only
            controlPanel.Split = 1;
            // Layout is refreshed after the scene, watermark and split are set, so the rendered
            // bitmap reflects them rather than the earlier empty layout.
            grid.UpdateLayout();

            // The size is truncated to whole pixels at 96 DPI on both axes, so a width of 800.7
            // gives an 800-pixel-wide image.
            CI.Common.Tools.BitmapFactory.WritePNG(grid, stream, (int)grid.Width, (int)grid.Height, 96, 96);
        }

        /// <summary>
        /// Writes one row with a td cell per argument, formatted with ToString through
        /// AppendFormat, so a null argument gives an empty cell.
        /// </summary>
        public static void AppendTableLine(StringBuilder sb, params object[] args)
        {
            sb.AppendLine("<tr>");
            foreach (var arg in args)
            {

                sb.AppendFormat("<td>{0}</td>", arg);
            }
            sb.AppendLine("</tr>");
        }

        /// <summary>
        /// Upper-cases only the first character with the current culture and leaves the rest
        /// unchanged, so "bolt check" becomes "Bolt check"; null or empty input is returned as it
        /// is.
        /// </summary>
        public static string CapitalizeFirstLetter(string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            return str.First().ToString().ToUpper() + str.Substring(1);
        }

        /// <summary>
        /// Writes a row like AppendTableLine, but gives short rows a fixed first-column width so
        /// that narrow tables line up with one another.
        /// </summary>
        public static void AppendTableLine_EnforceStandardColumnWidth(StringBuilder sb, params object[] args)
        {
            sb.AppendLine("<tr>");
            var firstTime = true;
            foreach (var arg in args)
            {
                if (firstTime == true)
                {
                    firstTime = false;

                    // Only rows with fewer than four cells get the width style; with four or more
                    // cells the first cell is written plainly like the rest.
                    if (args.Length < 4)
                    {
                        sb.AppendLine(string.Format("<td style=\"width: {1}\">{0}</td>", arg, ProtocolHelpersCs.FirstColumnWidth));

                        continue;
                    }
                }
                sb.AppendLine(string.Format("<td>{0}</td>\r\n", arg));
            }
            sb.AppendLine("</tr>");
        }

        public static void AppendTableLine2(StringBuilder sb, object[] args)
        {
            sb.AppendLine("<tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<td>{0}</td>\r\n", arg);
            }
            sb.AppendLine("</tr>");
        }

        /// <summary>
        /// Item1 of each tuple becomes the cell content and Item2 is placed inside the opening td
        /// tag, so styles or classes can be set per cell; the default empty row attribute yields a
        /// bare "&lt;tr &gt;".
        /// </summary>
        public static void AppendTableLineWithAttributes(StringBuilder sb, IList<Tuple<string, string>> cellValuesAndAttributes, string rowAttribute = "")
        {
            sb.AppendFormat("<tr {0}>\n", rowAttribute);
            foreach (var cell in cellValuesAndAttributes)
            {
                sb.AppendFormat("<td {1} >{0}</td>\r\n", cell.Item1, cell.Item2);
            }
            sb.AppendLine("</tr>");
        }

        /// <summary>
        /// Appends the table line border enforced.
        /// </summary>
        /// <param name="sb">The sb.</param>
        /// <param name="args">The args.</param>
        public static void AppendTableLineBorderEnforced(StringBuilder sb, params object[] args)
        {
            sb.AppendLine("<tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<td style=\"border: 1.5px solid!important;\">{0}</td>\r\n", arg);
            }
            sb.AppendLine("</tr>");
        }

        /// <summary>
        /// Writes a chapter heading, then opens a table and writes its header row, leaving the
        /// table open so the caller can add body rows and must append "&lt;/table&gt;" itself.
        /// </summary>
        public static void AppendHeaderTableLine(int headerLevel, StringBuilder sb, string header, System.Globalization.CultureInfo rc, params object[] args)
        {
            // A fresh GUID gives each heading a unique anchor even when the same header text
            // appears several times in one report.
            string localAnchor = "ChapterHeader" + Guid.NewGuid().ToString();
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(headerLevel, header, localAnchor, false, false, rc));

            sb.AppendLine("<table>");
            sb.AppendLine("<thead><tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<th>{0}</th>\r\n", arg);
            }
            sb.AppendLine("</tr></thead>");
        }

        /// <summary>
        /// Same as AppendHeaderTableLine, except the given attribute text is written inside the
        /// opening table tag.
        /// </summary>
        public static void AppendHeaderTableLineWithAttributes(int headerLevel, StringBuilder sb, string header, System.Globalization.CultureInfo rc, string attributes, params object[] args)
        {
            string localAnchor = "ChapterHeader" + Guid.NewGuid().ToString();
            sb.Append(ProtocolHelpersCs.WriteChapterHeader(headerLevel, header, localAnchor, false, false, rc));
            sb.AppendLine(string.Format("<table {0}>", attributes));
            sb.AppendLine("<thead><tr>");
            foreach (var arg in args)
            {
                sb.AppendFormat("<th>{0}</th>\r\n", arg);
            }
            sb.AppendLine("</tr></thead>");
        }

        public static void AppendParagraphAnchor(StringBuilder sb, string anchorName)
        {
            sb.AppendLine(string.Format("<a name='{0}' ></a>", anchorName));
        }

        /// <summary>
        /// Reads a keyed entry from the shared runtime data; a missing key leaves the value null,
        /// which counts as not a student version.
        /// </summary>
        private static bool IsStudentsVersion()
        {
            object isStudentVersion;
            CI.Common.DE.Instance.Data.TryGetValue(1030, out isStudentVersion);
            // The stored value is unboxed as uint, so this check only works when the entry holds
            // exactly that type; any nonzero value counts as set.
            if (isStudentVersion != null && (uint)isStudentVersion > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up another keyed entry and treats it as set when Convert.ToBoolean gives true,
        /// which covers a bool, nonzero numbers and the string "True".
        /// </summary>
        private static bool IsTrialVersion()
        {
            object isTrialVersion;
            CI.Common.DE.Instance.Data.TryGetValue(874, out isTrialVersion);
            if(isTrialVersion != null && Convert.ToBoolean(isTrialVersion))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the resistance string.
        /// </summary>
        /// <param name="resStr">The result string.</param>
        /// <param name="subcode">The subcode.</param>
        /// <returns>The resistance string.</returns>
        public static string GetSubcodeResistanceString(IHtmlString resStr, AmericanSubcode subcode, bool breakLine = false)
        {
            // For these two subcodes the result string is prefixed with an HTML numeric character
            // entity, so "Rn" becomes that symbol followed by "Rn".
            if (subcode == AmericanSubcode.ASD1989 || subcode == AmericanSubcode.AISC360spec)
                return "&#981;" + resStr;
            if (subcode == AmericanSubcode.ASD1989DM || subcode == AmericanSubcode.AISC360spec_DM)
            {
                // For the two DM subcodes the divisor is appended, either on the same line, as
                // "Rn/Ω", or after a line break, as "Rn<br />/Ω".
                return breakLine ? resStr + "<br />/Ω" : resStr + "/Ω";
            }
            // Any other subcode gives null, so callers must handle a missing label.
            return null;
        }
    }
}
