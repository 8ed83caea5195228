using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.CHN;
using SyneLin.Common;
using Xunit;

namespace Tests
{
	public class ConAppReportTests
	{
		// The concrete block's formulas block for a plain pad: the bearing resistance is checked
		// against the acting force with the relation that the unity check gives, and the symbols'
		// explanations follow in one list.
		[Fact]
		public void ConcreteBlockFormulasShowTheCheckRelation()
		{
			var ctx = new ConcreteBlockCheckResData { ReinforcedConcretePad = false, UnityCheckStress = 1.2 };
			string html = new ConcreteBlockFormulasCHN().GetFormulas(ctx);
			Assert.Contains("F_c = \\omega", html);
			Assert.Contains("&lt;", html);
			Assert.DoesNotContain("&ge;", html);
			Assert.Contains("\\(f_{cc} =\\)", html);
			Assert.Equal(1, html.Split(new[] { "<ul class=" }, System.StringSplitOptions.None).Length - 1);

			ctx.UnityCheckStress = 0.8;
			Assert.Contains("&ge;", new ConcreteBlockFormulasCHN().GetFormulas(ctx));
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
