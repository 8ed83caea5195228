namespace DRDModeler.Report.HtmlReport;

#pragma warning disable SA1200 // Using directives should be placed correctly
using System.Collections.Generic;
using DRDModeler.Properties;
using DRDModeler.Report.HtmlReport.Chapters;
using SyneLin.DRDesign;
using DRDModeler.DRDPlugIn;
using DRDModeler.Data;
using Unity;
using GALVENO.UI.Common.HtmlProtocol;
#pragma warning restore SA1200 // Using directives should be placed correctly

/// <summary>
/// Document chapter - tendons.
/// </summary>
public class TendonsChapter : ProtocolChapterDRD
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DRDModeler.Report.HtmlReport.TendonsChapter"/> class.
	/// </summary>
	/// <param name="drdEditorItem">DRDesign editor item</param>
	/// <param name="mainData">Main data of drd editor</param>
	/// <param name="model">Model creating the chapter</param>
	public TendonsChapter(
		IDRDEditorItem drdEditorItem,
		MainData mainData,
		DRDesignReportModel model)
		: base(drdEditorItem, mainData, model)
	{
	}

	/// <summary>
	/// Sets the item source.
	/// </summary>
	protected override void SetItemSource()
	{
		// The title is always added, even when the member has no tendons or the table comes back
		// null.
		this.AddChapterDestription($"{Properties.Resources.Tendons}", 2);

		// The tendons come from the editor item passed in, not from the report model.
		IList<Tendon2D> tendons = this.drdEditorItem.DRDesignModel2D.Member.Tendons;
		SimpleTable tendonTable = new HtmlTableTendonsProperties(this.Resources, tendons).Table();
		if (tendonTable is not null)
		{
			this.AddTable(tendonTable, Properties.Resources.Items, false, true, false, 4);
		}
	}
}
