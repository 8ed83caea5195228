using System;
using System.IO;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using Xunit;

namespace Tests
{
	public class ConnectionProtocolTests
	{
		// The connection app's compact protocol (MainController's getProtocolDetailedCompact): the
		// combined report is saved beside the project as one file, its own pictures and style sheet
		// taken in, a link to the web kept.
		[Fact]
		public void CompactProtocolTakesInTheReportsOwnFiles()
		{
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
			File.WriteAllBytes(Path.Combine(folder, "bolts 1.png"), new byte[] { 1, 2, 3 });
			File.WriteAllText(Path.Combine(folder, "report.css"), "td { color: red }");
			string report = Path.Combine(folder, "CombinedReport.html");
			File.WriteAllText(report, "<html><head><link rel=\"stylesheet\" href=\"report.css\"/></head><body>"
				+ "<img src=\"bolts%201.png\"/><img src='https://example.org/logo.png'/></body></html>");
			string compact = Path.Combine(folder, "Frame 1.html");

			XDocumentHelper.SaveAsCompactReport(report, compact);

			string html = File.ReadAllText(compact);
			Assert.Contains("<style>td { color: red }</style>", html);
			Assert.Contains("src=\"data:image/png;base64,AQID\"", html);
			Assert.Contains("src='https://example.org/logo.png'", html);
		}
	}
}
