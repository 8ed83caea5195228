using System;
using System.Globalization;
using System.IO;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportBuilder.HTML;
using PrideZa.ReportTools.ReportModel;
using Xunit;

namespace Tests
{
	public class ReportBuilderTests
	{
		// The HTML report builder writes its content in call order into one file in the output
		// folder: a chapter header, a cell table with a cell spanning rows and columns and a paragraph's anchor,
		// framed by the page; the error page overwrites the same file.
		[Fact]
		public void ReportIsWrittenToTheOutputFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "report" + Guid.NewGuid().ToString("N"));
			IReportBuilder builder = new HtmlReportBuilder(new HtmlReportBuilderSetting
			{
				Culture = CultureInfo.InvariantCulture, OutputDirectory = dir, FileName = "member.html",
				ReportTitle = "Member", ProjectName = "Hall"
			});
			builder.AddChapterHeader(new ChapterHeader { Level = 1, Header = "Loads", ID = "loads" });
			var table = new Table();
			table.Cols.Add(new TableColumn { Header = "Case" });
			table.Cols.Add(new TableColumn());
			table.Rows.Add(new TableRow(new[] { new TableCell(0) { Content = "LC1 & LC2", ColumnSpan = 2, RowSpan = 2 } }));
			builder.AddTable(table);
			builder.AddParagraphAnchor("results");

			string path = (string)builder.GetReport();
			string html = File.ReadAllText(path);
			Assert.Equal(Path.Combine(dir, "member.html"), path);
			Assert.True(html.IndexOf("id=\"loads\"") < html.IndexOf("<th>Case</th><th></th>"));
			Assert.Contains("<td rowspan=\"2\" colspan=\"2\" >LC1 &amp; LC2</td>", html);
			Assert.True(html.IndexOf("</table>") < html.IndexOf("<a id=\"results\"></a>"));
			Assert.EndsWith("</html>\r\n", html);

			builder.GetErrorReport();
			Assert.DoesNotContain("LC1", File.ReadAllText(path));
			Directory.Delete(dir, true);
		}
	}
}
