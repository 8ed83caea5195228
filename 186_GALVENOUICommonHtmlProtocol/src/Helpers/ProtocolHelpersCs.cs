using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Data;
using Microsoft.AspNetCore.Html;

namespace GALVENO.UI.Common.HtmlProtocol.Helpers
{
    /// <summary>
    /// Writes the pieces of an HTML report: the page's frame, chapter headers, symbols with
    /// sub- and superscripts, and the tables of SimpleTable with their explanation lists.
    /// </summary>
    public static class ProtocolHelpersCs
    {
        public const string NewLine = "<br/>";

        /// <summary>The perpendicular sign.</summary>
        public const string Perpend = "&perp;";

        public const string FirstColumnWidth = "40%";

        /// <summary>Name of the application that writes the report, put into the page's head.</summary>
        public static string App { get; set; }

        public static string WriteSubscriptValue(string value, string subscript)
        {
            return string.Format("{0}<sub>{1}</sub>", value, subscript);
        }

        public static string WriteSuperscriptValue(this string value, string superscript)
        {
            return string.Format("{0}<sup>{1}</sup>", value, superscript);
        }

        /// <summary>The superscript with its own CSS <paramref name="style"/> (e.g. a shift off the symbol).</summary>
        public static string WriteSuperscriptValue(this string value, string superscript, string style)
        {
            return string.Format("{0}<sup style=\"{2}\">{1}</sup>", value, superscript, style);
        }

        public static string EncodeSpecialCharacters(string text)
        {
            return HttpUtility.HtmlEncode(text);
        }

        public static string WriteBeginHtml()
        {
            return "<!DOCTYPE html>\r\n<html>\r\n";
        }

        public static string WriteEndHtml()
        {
            return "</body>\r\n</html>\r\n";
        }

        /// <summary>The head of the page and the opening of its body; links are put into the head as they are.</summary>
        public static string WriteHead(string title, CultureInfo culture, string links = null)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("<head>\r\n<meta charset=\"utf-8\"/>\r\n<meta http-equiv=\"Content-Language\" content=\"{0}\"/>\r\n", culture?.Name);
            if (!string.IsNullOrEmpty(App))
            {
                sb.AppendFormat("<meta name=\"generator\" content=\"{0}\"/>\r\n", HttpUtility.HtmlAttributeEncode(App));
            }

            sb.AppendFormat("<title>{0}</title>\r\n", HttpUtility.HtmlEncode(title));
            sb.Append(GetStyle());
            sb.Append(links);
            sb.Append("</head>\r\n<body>\r\n");
            return sb.ToString();
        }

        public static string GetStyle()
        {
            return "<style type=\"text/css\">\r\n" +
                "table { border-collapse: collapse; }\r\n" +
                "td, th { border: 1px solid #C0C0C0; padding: 2px 4px; }\r\n" +
                "tr.alternate { background-color: #F2F2F2; }\r\n" +
                "th.uls { background-color: #FFE0C0; }\r\n" +
                "div.collapsed { display: none; }\r\n" +
                "div.pagebreak { page-break-before: always; }\r\n" +
                "</style>\r\n";
        }

        public static string WritePageBreak()
        {
            return "<div class=\"pagebreak\"></div>\r\n";
        }

        /// <summary>
        /// A header of the level (1 to 6). A header that can collapse hides and shows the content
        /// div of the same id with "1" appended (WriteBeginChapterContent).
        /// </summary>
        public static string WriteChapterHeader(int level, string header, string id, bool canCollapse = false, bool breakPageBefore = false, CultureInfo culture = null)
        {
            level = Math.Max(1, Math.Min(6, level));
            var sb = new StringBuilder();
            if (breakPageBefore)
            {
                sb.Append(WritePageBreak());
            }

            sb.AppendFormat("<h{0}", level);
            if (!string.IsNullOrEmpty(id))
            {
                sb.AppendFormat(" id=\"{0}\"", id);
                if (canCollapse)
                {
                    sb.AppendFormat(" onclick=\"var c=document.getElementById('{0}1');c.className=c.className=='collapsed'?'expanded':'collapsed';\"", id);
                }
            }

            sb.AppendFormat(">{0}</h{1}>\r\n", header, level);
            return sb.ToString();
        }

        public static string WriteChapterHeader1(string header, string id, bool canCollapse = true, bool breakPageBefore = false, CultureInfo culture = null)
        {
            return WriteChapterHeader(1, header, id, canCollapse, breakPageBefore, culture);
        }

        public static string WriteHeader3(string header)
        {
            return string.Format("<h3>{0}</h3>\r\n", header);
        }

        /// <summary>Opens a table and writes its header row; the caller writes the rows and "&lt;/table&gt;".</summary>
        public static void AppendHeaderTableLine(StringBuilder sb, params object[] args)
        {
            sb.AppendLine("<table>");
            sb.AppendLine("<tr>");
            foreach (object arg in args)
            {
                sb.AppendFormat("<th>{0}</th>\r\n", arg);
            }

            sb.AppendLine("</tr>");
        }

        /// <summary>A header of the level above a table opened with its header row (AppendHeaderTableLine).</summary>
        public static void AppendHeaderTableLine2(int headerLevel, StringBuilder sb, string header, CultureInfo culture, params object[] args)
        {
            sb.Append(WriteChapterHeader(headerLevel, header, "Table" + Guid.NewGuid(), false, false, culture));
            AppendHeaderTableLine(sb, args);
        }

        public static string WriteBeginChapterContent(string id, bool expanded)
        {
            return string.Format("<div class=\"{0}\" id=\"{1}1\">\r\n", expanded ? "expanded" : "collapsed", id);
        }

        public static string WriteEndChapterContent()
        {
            return "</div>\r\n";
        }

        /// <summary>
        /// Copies the report's support files (the folder "HtmlProtocol" beside the program) into
        /// the output directory; existing files are kept unless overwrite is set.
        /// </summary>
        public static void CopyFiles(string outputDirectory, bool overwrite)
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HtmlProtocol");
            if (string.IsNullOrEmpty(outputDirectory) || !Directory.Exists(source))
            {
                return;
            }

            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(outputDirectory, file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (overwrite || !File.Exists(target))
                {
                    File.Copy(file, target, overwrite);
                }
            }
        }

        public static IHtmlContent WriteSimpleTable(SimpleTable table, CultureInfo culture)
        {
            return new Microsoft.AspNetCore.Html.HtmlString(WriteTable(table, culture, true, false, string.Empty));
        }

        /// <summary>The table with a two-level header where a column has sub-columns.</summary>
        public static IHtmlContent WriteSimpleTableMultiHeader(this SimpleTable table, CultureInfo culture)
        {
            return new Microsoft.AspNetCore.Html.HtmlString(WriteTable(table, culture, true, false, string.Empty));
        }

        /// <summary>
        /// The explanation lists of the tables as one table (symbol, explanation), each symbol
        /// once, under the header if one is given; null when there is nothing to explain.
        /// </summary>
        public static string WriteExplanationTable(IEnumerable<SimpleTable> tables, string header, bool useAlternatingRowBackground)
        {
            var items = new List<KeyValuePair<string, string>>();
            foreach (SimpleTable table in tables ?? Enumerable.Empty<SimpleTable>())
            {
                foreach (KeyValuePair<string, string> item in GetExplanations(table))
                {
                    if (!items.Contains(item))
                    {
                        items.Add(item);
                    }
                }
            }

            if (items.Count == 0)
            {
                return null;
            }

            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(header))
            {
                sb.AppendFormat("<p>{0}</p>\r\n", header);
            }

            sb.Append("<table class=\"explanation\">\r\n");
            for (int i = 0; i < items.Count; i++)
            {
                sb.Append(useAlternatingRowBackground && i % 2 == 1 ? "<tr class=\"alternate\">" : "<tr>");
                sb.AppendFormat("<td>{0}</td><td>{1}</td></tr>\r\n", items[i].Key, items[i].Value);
            }

            sb.Append("</table>\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// The non-conformities of a section as a table: a row each, with the issue's text from
        /// the setup's catalogue (the severity in a second column when asked for); empty when there
        /// is none.
        /// </summary>
        public static IHtmlContent WriteNonconformityTable(this GALVENO.Services.NonConformity.INonConformityInSection nonConformities, GALVENO.Services.NonConformity.INonConformitySetup setup, bool withSeverity = false, bool useAlternatingRowBackground = false)
        {
            return WriteNonconformityTable(nonConformities?.Items, setup, withSeverity, useAlternatingRowBackground);
        }

        /// <summary>
        /// The non-conformities of a list (a tendon's stage result holds them so) as a table, as
        /// a section's are written.
        /// </summary>
        public static IHtmlContent WriteNonconformityTable(IList<GALVENO.Services.NonConformity.INonConformity> nonConformities, GALVENO.Services.NonConformity.INonConformitySetup setup, bool withSeverity = false, bool useAlternatingRowBackground = false)
        {
            if (nonConformities == null || nonConformities.Count == 0)
            {
                return Microsoft.AspNetCore.Html.HtmlString.Empty;
            }

            var sb = new StringBuilder("<table class=\"nonconformity\">\r\n");
            int row = 0;
            foreach (GALVENO.Services.NonConformity.INonConformity item in nonConformities)
            {
                string text = setup?.GetNonConformityIssue(item.Purpose)?.Description ?? item.Purpose.ToString();
                sb.Append(useAlternatingRowBackground && row++ % 2 == 1 ? "<tr class=\"alternate\">" : "<tr>");
                sb.AppendFormat("<td>{0}</td>", EncodeSpecialCharacters(text));
                if (withSeverity)
                {
                    sb.AppendFormat("<td>{0}</td>", item.Severity);
                }

                sb.Append("</tr>\r\n");
            }

            sb.Append("</table>\r\n");
            return new Microsoft.AspNetCore.Html.HtmlString(sb.ToString());
        }

        private static IEnumerable<KeyValuePair<string, string>> GetExplanations(SimpleTable table)
        {
            if (table == null)
            {
                yield break;
            }

            foreach (TableColumnDefinition column in Flatten(table.ColumnsDefinition, true))
            {
                if (column.WriteExplanation && !string.IsNullOrEmpty(column.Explanation))
                {
                    yield return new KeyValuePair<string, string>(column.ColumnHeader1Name, column.Explanation);
                }
            }

            if (table.Explanatory != null)
            {
                foreach (KeyValuePair<object, string> item in table.Explanatory)
                {
                    yield return new KeyValuePair<string, string>(item.Key?.ToString(), item.Value);
                }
            }
        }

        /// <summary>The columns that hold values: sub-columns in place of their group.</summary>
        private static IEnumerable<TableColumnDefinition> Flatten(IEnumerable<TableColumnDefinition> columns, bool withGroups)
        {
            foreach (TableColumnDefinition column in columns ?? Enumerable.Empty<TableColumnDefinition>())
            {
                if (column.ColumnsDefinition != null && column.ColumnsDefinition.Any())
                {
                    if (withGroups)
                    {
                        yield return column;
                    }

                    foreach (TableColumnDefinition sub in Flatten(column.ColumnsDefinition, withGroups))
                    {
                        yield return sub;
                    }
                }
                else
                {
                    yield return column;
                }
            }
        }

        /// <summary>
        /// The table (each column a row when transposed), with the columns' explanation list
        /// under it when asked; attributes go into the table's tag.
        /// </summary>
        internal static string WriteTable(SimpleTable table, CultureInfo culture, bool withExplanations, bool transpose, string attributes)
        {
            if (table == null)
            {
                return string.Empty;
            }

            List<TableColumnDefinition> top = (table.ColumnsDefinition ?? Enumerable.Empty<TableColumnDefinition>()).Where(c => !c.OnlyForExplanations).ToList();
            List<TableColumnDefinition> asRows = top.Where(c => c.ColumnAsRow).ToList();
            top = top.Where(c => !c.ColumnAsRow).ToList();
            List<TableColumnDefinition> cells = Flatten(top, false).ToList();
            bool twoLevels = top.Any(c => c.ColumnsDefinition != null && c.ColumnsDefinition.Any());

            var sb = new StringBuilder();
            if (transpose)
            {
                sb.AppendFormat("<table{0}>\r\n<tbody>\r\n", attributes);
                List<object> rows = (table.DataSource ?? Enumerable.Empty<object>()).Cast<object>().ToList();
                foreach (TableColumnDefinition column in cells.Concat(asRows))
                {
                    sb.Append("<tr>").Append(WriteHeaderCell(column, string.Empty, culture));
                    foreach (object row in rows)
                    {
                        sb.AppendFormat("<td{0}>{1}</td>", AlignStyle(column), WriteValue(column, row, culture));
                    }

                    sb.Append("</tr>\r\n");
                }

                sb.Append("</tbody>\r\n</table>\r\n");
                return sb.Append(withExplanations ? WriteExplanationTable(new[] { table }, null, table.UseAlternatingRowBackground) : null).ToString();
            }

            sb.AppendFormat("<table{0}>\r\n<thead>\r\n<tr>", attributes);
            foreach (TableColumnDefinition column in top)
            {
                int span = column.ColumnsDefinition != null ? column.ColumnsDefinition.Count() : 0;
                string spans = span > 0 ? string.Format(" colspan=\"{0}\"", span) : twoLevels ? " rowspan=\"2\"" : string.Empty;
                sb.Append(WriteHeaderCell(column, spans, culture));
            }

            sb.Append("</tr>\r\n");
            if (twoLevels)
            {
                sb.Append("<tr>");
                foreach (TableColumnDefinition column in top.Where(c => c.ColumnsDefinition != null).SelectMany(c => c.ColumnsDefinition))
                {
                    sb.Append(WriteHeaderCell(column, string.Empty, culture));
                }

                sb.Append("</tr>\r\n");
            }

            sb.Append("</thead>\r\n<tbody>\r\n");
            var covered = new int[cells.Count];
            int rowIndex = 0;
            foreach (object row in table.DataSource ?? Enumerable.Empty<object>())
            {
                string rowTag = table.UseAlternatingRowBackground && rowIndex % 2 == 1 ? "<tr class=\"alternate\">" : "<tr>";
                sb.Append(rowTag);
                for (int i = 0; i < cells.Count; i++)
                {
                    if (covered[i] > 0)
                    {
                        covered[i]--;
                        continue;
                    }

                    TableColumnDefinition column = cells[i];
                    string rowSpan = string.Empty;
                    if (column.RowSpanCount > 1)
                    {
                        rowSpan = string.Format(" rowspan=\"{0}\"", column.RowSpanCount);
                        covered[i] = column.RowSpanCount - 1;
                    }

                    sb.AppendFormat("<td{0}{1}>{2}</td>", rowSpan, AlignStyle(column), WriteValue(column, row, culture));
                }

                sb.Append("</tr>\r\n");
                foreach (TableColumnDefinition column in asRows)
                {
                    sb.Append(rowTag);
                    int begin = Math.Max(1, Math.Min(column.ColumnAsRowBegin, cells.Count));
                    for (int i = 0; i < begin - 1; i++)
                    {
                        if (covered[i] > 0)
                        {
                            covered[i]--;
                        }
                        else
                        {
                            sb.Append("<td></td>");
                        }
                    }

                    string value = WriteValue(column, row, culture);
                    string text = string.IsNullOrEmpty(column.ColumnHeader1Name) ? value : column.ColumnHeader1Name + ": " + value;
                    sb.AppendFormat("<td colspan=\"{0}\"{1}>{2}</td></tr>\r\n", cells.Count - begin + 1, AlignStyle(column), text);
                }

                rowIndex++;
            }

            sb.Append("</tbody>\r\n</table>\r\n");
            return sb.Append(withExplanations ? WriteExplanationTable(new[] { table }, null, table.UseAlternatingRowBackground) : null).ToString();
        }

        private static string WriteHeaderCell(TableColumnDefinition column, string spans, CultureInfo culture)
        {
            var attributes = new StringBuilder(spans);
            if (column.IsUlsHeaderHighlighted)
            {
                attributes.Append(" class=\"uls\"");
            }

            if (!string.IsNullOrEmpty(column.ToolTip))
            {
                attributes.AppendFormat(" title=\"{0}\"", HttpUtility.HtmlAttributeEncode(column.ToolTip));
            }

            if (column.Width.IsAbsolute)
            {
                attributes.AppendFormat(CultureInfo.InvariantCulture, " style=\"width: {0}px\"", column.Width.Value);
            }

            string header = column.ColumnHeader1Name;
            IValueConverter unitConverter = column.HeaderConverter ?? column.Converter as CI.Common.UnitConverters.IUnitConverter;
            string unit = unitConverter?.Convert(1d, typeof(string), "htmlSign", culture) as string;
            if (!string.IsNullOrEmpty(unit) && unit != "-")
            {
                header += " [" + unit + "]";
            }

            return string.Format("<th{0}>{1}</th>", attributes, header);
        }

        private static string AlignStyle(TableColumnDefinition column)
        {
            switch (column.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    return " style=\"text-align: left\"";
                case HorizontalAlignment.Right:
                    return " style=\"text-align: right\"";
                default:
                    return " style=\"text-align: center\"";
            }
        }

        /// <summary>
        /// The cell's text: the value at the column's path in the row, through its converters
        /// with its converter parameter and the culture; NaN as a hyphen where the column asks.
        /// </summary>
        private static string WriteValue(TableColumnDefinition column, object row, CultureInfo culture)
        {
            object value = GetValue(row, column.BindingPath);
            if (column.ConvertValueNaN2Hyphen && value is double d && double.IsNaN(d))
            {
                return "-";
            }

            if (column.Converter != null)
            {
                value = column.Converter.Convert(value, typeof(string), column.ConverterParameter, culture);
            }

            if (value is IHtmlContent html)
            {
                return html.ToHtmlString();
            }

            return value is IFormattable formattable ? formattable.ToString(null, culture) : value?.ToString();
        }

        /// <summary>The value at a dotted path of properties or fields (the report rows' internal ones too); an empty path is the row itself.</summary>
        private static object GetValue(object row, string path)
        {
            object value = row;
            if (string.IsNullOrEmpty(path))
            {
                return value;
            }

            foreach (string name in path.Split('.'))
            {
                if (value == null)
                {
                    return null;
                }

                Type type = value.GetType();
                PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (property != null)
                {
                    value = property.GetValue(value, null);
                    continue;
                }

                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                {
                    value = field.GetValue(value);
                    continue;
                }

                return value is IDictionary dictionary && dictionary.Contains(name) ? dictionary[name] : null;
            }

            return value;
        }
    }
}
