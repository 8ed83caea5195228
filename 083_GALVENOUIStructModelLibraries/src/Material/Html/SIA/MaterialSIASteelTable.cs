using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Properties;
using PrideZa.ReportTools.Helpers;

namespace GALVENO.UI.StructModel.Libraries.Material.Html.SIA
{
	/// <summary>
	/// Writes the structural steel table of the materials chapter for the SIA code: a heading and one
	/// row for each structural steel material of the report model.
	/// </summary>
	internal class MaterialSIASteelTable
	{
		public static HelperResult WriteMaterialSteelListTable(MaterialReportModel model)
		{
			return new HelperResult(writer =>
			{
				var res = Resources.ResourceManager;
				var tableDef = MaterialSIATableColDef.GetMaterialSteelSIAColDef(model.RequiredCulture);

				var materialList = model.GetMaterialSteelSIA();
				writer.Write("\t<h3>");
				writer.Write(res.GetString("MatSteelTableTitle", model.RequiredCulture));
				writer.Write("</h3>\r\n");
				writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(materialList, tableDef), model.RequiredCulture));
			});
		}
	}
}
