namespace DRDModeler.Report.HtmlReport;

using System.Collections.Generic;
using DRDModeler.Properties;
using DRDModeler.Report.HtmlReport.Chapters;
using SyneLin.DRDesign;
using DRDModeler.DRDPlugIn;
using GALVENO.UI.Common.HtmlProtocol;

/// <summary>
/// Document chapter - Summary results
/// </summary>
public class SummaryBriefResultsChapter : ProtocolChapterDRD
{
	private readonly IList<DRDHeaderData> summaryDRDHeaderData;

	/// <summary>
	/// Initializes a new instance of the <see cref="DRDModeler.Report.HtmlReport.SummaryBriefResultsChapter"/> class.
	/// </summary>
	/// <param name="summaryDRDHeaderData">Summary results</param>
	public SummaryBriefResultsChapter(IList<DRDHeaderData> summaryDRDHeaderData)
	{
		this.summaryDRDHeaderData = summaryDRDHeaderData;
		this.SetItemSource();
	}

	/// <summary>
	/// Sets the item source.
	/// </summary>
	protected override void SetItemSource()
	{
		// The table is only added for more than one item, so a single header or an empty list adds
		// no chapter at all.
		if (this.summaryDRDHeaderData is not null && this.summaryDRDHeaderData.Count > 1)
		{
			this.AddChapterDestription($"{Properties.Resources.SummaryResults}", 1);

			SimpleTable dataTable = new HtmlBriefSummaryTable(this.summaryDRDHeaderData).Table();
			if (dataTable is not null)
			{
				// The chapter title is added before the table, so a null table leaves a title with
				// nothing under it.
				this.AddTable(dataTable, null, false, true, false, 4);
			}
		}
	}
}
