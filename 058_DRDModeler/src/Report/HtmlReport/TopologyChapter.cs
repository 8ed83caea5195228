/*
 * Builds the topology optimization chapter of the report: it adds a heading and, when the report
 * setup enables reinforcement topology, runs the editor's reinforcement design, then renders a
 * picture for each active calculation case. The topology drawing results on the editor's actual
 * item are cleared before the design run and again after each case.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GALVENO.UI.Common.HtmlProtocol;
using DRDModeler.Properties;
using DRDModeler.Report.HtmlReport.Chapters;
using SyneLin.DRDesign;
using SyneLin.WsLib;
using DRDModeler.DRDPlugIn;
using DRDModeler.Data;
using Unity;

namespace DRDModeler.Report.HtmlReport;

/// <summary>
/// Chapter - topology optimization results.
/// </summary>
public class TopologyChapter : ProtocolChapterDRD
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DRDModeler.Report.HtmlReport.TopologyChapter"/> class.
	/// </summary>
	/// <param name="drdEditorItem">DRD editor item</param>
	/// <param name="mainData">DRD main data</param>
	/// <param name="model">Model creating the chapter</param>
	public TopologyChapter(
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
		var prSetup = this.model.Data.MainData.ReportSetup;

		this.AddChapterDestription($"{Properties.Resources.TopologyOptimization}", 2);

		if (prSetup.ReinforcementTopo)
		{
			// Clears earlier topology drawings so the design run starts without leftover results.
			this.model.Editor.ActualItem.ClearTopologyDrawingResults();

			IntParam mode = new() { Value = 2 };
			this.model.Editor.DRDReinforcementDesign(mode);

			// Pictures are drawn only when the item reports its topology result as ready.
			if (this.drdEditorItem.DRDReinforcementDesignTopologyReady().Value)
			{
				IEnumerable<DRCalcCase> cases = this.model.Editor.ActualItem.DRDesignModel2D.Cases.Where(lc => lc.IsActive);
				foreach (DRCalcCase lc in cases)
				{
					// The density item's second value drives the picture, while its first value
					// labels the caption.
					string rep = new TopologyOptimizationPicture(this.model.Editor.ActualItem.DRDesignModel2D, this.model.OutputDir, 1.0f, prSetup.ReinforcementTopoExceeded, CaseCaseSelectType.ForCurrent, lc.Id, prSetup.ReinforcementTopoActualDensityItem.Item2, this.model.Editor.ActualItem).ToHtmlString(CultureInfo.CurrentUICulture);
					// A case that yields no HTML gets no text block.
					if (!string.IsNullOrEmpty(rep))
					{
						string comment = $"{Properties.Resources.TopologyOptimization}: {lc.Name}, {Properties.Resources.EffectiveVolume} {prSetup.ReinforcementTopoActualDensityItem.Item1}";

						this.AddText(rep, comment, false, -1, 4);
					}

					// Runs for every case, whether or not a picture was added.
					this.model.Editor.ActualItem.ClearTopologyDrawingResults();
				}
			}
		}
	}
}
