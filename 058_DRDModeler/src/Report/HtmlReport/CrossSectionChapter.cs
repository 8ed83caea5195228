namespace DRDModeler.Report.HtmlReport;

using DRDModeler.Report.HtmlReport.Chapters;
using DRDModeler.Properties;
using DRDModeler.Report.HtmlReport;
using DRDModeler.Report.HtmlReport.Tools;
using GALVENO.UI.Common.HtmlProtocol;

/// <summary>
/// Report chapter.
/// </summary>
public class CrossSectionChapter : ProtocolChapterDRD
{
	#region Fields

	private DRDesignReportModel reportModel;
	#endregion

	/// <summary>
	/// Initializes a new instance of the <see cref="DRDModeler.Report.HtmlReport.CrossSectionChapter"/> class.
	/// </summary>
	/// <param name="model">Model creating the chapter</param>
	public CrossSectionChapter(DRDesignReportModel model)
	{
		this.reportModel = model;
		this.SetItemSource();
	}

	/// <summary>
	/// Sets the item source.
	/// </summary>
	protected override void SetItemSource()
	{
		// No title is written when cross sections are switched off in the setup or the list is
		// empty.
		if (!this.reportModel.Data.MainData.ReportSetup.CrossSections)
		{
			return;
		}

		if (this.reportModel.Data.MainData.CrossSection.Count == 0)
		{
			return;
		}

		this.AddChapterDestription($"{Properties.Resources.CrossSections}", 1);
		SimpleTable dataTable = new HtmlTableCSS(this.Resources, this.reportModel, true).Table();

		if (dataTable is not null)
		{
			// The beginning and end calls must stay paired around the table so the compact block
			// closes.
			DRDesignReportHelper.CreateCompactBlockAroundElement_Beginning(this);
			this.AddTable(dataTable, null, false, true);
			DRDesignReportHelper.CreateCompactBlockAroundElement_End(this);
		}
	}
}
