/*
 * Builds the report with the base builder and replaces only the materials chapter with an ACI
 * version. The chapter is added only when the report setup asks for materials and the chapter has
 * at least one block.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using DRDModeler.Report.HtmlReport.ACI;
using SyneLin.Common;
using DRDModeler.DRDPlugIn;
using CI.Common;
using Unity;
using SyneLin.DRDesign.Data;
using GALVENO.StructModel.Sync.Tools;
using GALVENO.Services.Output.Concrete.ACI;
using GALVENO.Services.Output.Steel.ACI;

namespace DRDModeler.Report.HtmlReport
{
	public class DRDesignReportBuilderACI : DRDesignReportBuilder
	{
		public DRDesignReportBuilderACI(DRDesignReportModel model, IWsCallback wsCallback, IUnityContainer container)
			: base(model, wsCallback, container)
		{
		}

		/// <summary>
		/// Overrides only the materials chapter; every other chapter comes from the base builder.
		/// </summary>
		protected override void ChapterMaterials(HtmlProtocolChapter mainChapter)
		{
			if (model.Data.MainData.ReportSetup.Materials)
			{
				var oChapter = new ChapterMaterialsACI(model, physicalParameters);
				// A chapter with no blocks is left out, so no empty materials heading appears.
				if (oChapter != null && oChapter.BlockCount != 0)
					mainChapter.AddProtocolChapter(oChapter);
			}
		}
	}
}
