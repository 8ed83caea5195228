using ConModeler.Report.HtmlReport;
using Xunit;

namespace Tests
{
	public class ConnReportHeaderTests
	{
		// A check table's column header (as 031's weld report builders register it) writes its
		// symbol with the subscript, the superscript shifted off the symbol by its own style, and
		// the unit in brackets.
		[Fact]
		public void ColumnHeaderWritesSymbolSubscriptSuperscriptAndUnit()
		{
			var head = new ColValHead("F", "w", "kN", "WeldForceElem", ExplanationTableItem.Fw, TableType.MainTable, "*");

			Assert.Equal("F<sub>w</sub><sup style=\"position: relative; left: -3px;\">*</sup><div class=\"unit\">[kN]</div>", head.GetString());
			Assert.Equal("F<sub>w</sub><sup style=\"position: relative; left: -3px;\">*</sup>", head.GetString(false));
		}
	}
}
