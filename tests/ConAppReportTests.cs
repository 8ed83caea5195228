using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using SyneLin.Common;
using Xunit;

namespace Tests
{
	public class ConAppReportTests
	{
		// A report's note on butt welds stands as one block of the formulas: italic text in the
		// block, with no list of explanations. (The formula generators themselves stand on WPF's
		// value converters, which Mono lacks.)
		[Fact]
		public void ButtWeldNoteIsAFormulasBlock()
		{
			string html = CommonFormulas.GetButtWeldFormulaInfo();
			Assert.StartsWith("<div class=\"formulas-block\">", html);
			Assert.Contains("<div class=\"formula-text div-inline text-italic\">ButtWeldInfo</div>", html);
			Assert.DoesNotContain("<ul", html);
		}

		// The server-side data manager takes the committed data with the record of what changed,
		// and counts as unchanged afterwards.
		[Fact]
		public void CommittedConnectionDataKeepsItsChangeRecords()
		{
			IConnectionIO manager = new ConnectionDataManagerWS(null, ConnectionDataManagerData.Default);
			Assert.True(manager.IsChanged);
			WsDataRecorderInfo info = WsDataRecorderInfo.Default;
			info.AddRecord("Beam", 2, WsDataRecordAction.Edit);
			ConnectionDataContract data = ConnectionDataContract.Default;
			Assert.True(manager.CommitData(data, info));
			Assert.False(manager.IsChanged);
			Assert.Same(data, manager.ReadData());
			WsDataRecord record = Assert.Single(((ConnectionDataManagerWS)manager).ResultData.RecorderInfo.Records);
			Assert.Equal("Beam", record.Type);
			Assert.Equal(2, record.Id);
		}
	}
}
