using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Properties;
using PrideZa.ReportTools.Helpers;

namespace GALVENO.UI.StructModel.Libraries.Material.Html.SIA
{
	/// <summary>
	/// Writes the prestressing steel table of the materials chapter for the SIA code: a heading and one
	/// row for each prestressing steel material of the report model.
	/// </summary>
	internal class MaterialSIAPrestressSteelTable
	{
		public static HelperResult WriteMaterialReinfListTable(MaterialReportModel model)
		{
			return new HelperResult(writer =>
			{
				var res = Resources.ResourceManager;
				var tableDef = MaterialSIATableColDef.GetMaterialPrestressSteelSIAColDef(model.RequiredCulture);

				var materialList = model.GetMaterialPrestressSteelSIA();
				writer.Write("\t<h3>");
				writer.Write(res.GetString("MatPrestressSteelTableTitle", model.RequiredCulture));
				writer.Write("</h3>\r\n");
				writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(materialList, tableDef), model.RequiredCulture));
			});
		}
	}
}
