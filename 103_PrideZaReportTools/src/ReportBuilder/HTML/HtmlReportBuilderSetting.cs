/*
 * Plain settings read by HtmlReportBuilder: output directory and file name, culture and title,
 * project header fields, and watermark switches choosing between student and trial text.
 */
using System.Globalization;

namespace PrideZa.ReportTools.ReportBuilder.HTML
{
    public class HtmlReportBuilderSetting
    {
        public CultureInfo Culture { get; set; }

        public string FileName { get; set; }

        public string OutputDirectory { get; set; }

        public string ReportTitle { get; set; }

        public bool AddWatermark { get; set; }

        public bool DisabledExportbyStudent { get; set; }

        public string ProjectName { get; set; }

        public string ProjectNumber{ get; set; }

        public string Author { get; set; }
    }
}
