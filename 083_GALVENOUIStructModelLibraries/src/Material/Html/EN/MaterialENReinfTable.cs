using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Properties;
using PrideZa.ReportTools.Helpers;

namespace GALVENO.UI.StructModel.Libraries.Material.Html.EN
{
	/// <summary>
	/// Writes the reinforcement table of the materials chapter for the Eurocode code: a heading and one
	/// row for each reinforcement material of the report model.
	/// </summary>
	internal class MaterialENReinfTable
	{
		public static HelperResult WriteMaterialReinfListTable(MaterialReportModel model)
		{
			return new HelperResult(writer =>
			{
				var res = Resources.ResourceManager;
				var tableDef = MaterialENTableColDef.GetMaterialReinfENColDef(model.RequiredCulture);

				var materialList = model.GetMaterialReinfEN();
				writer.Write("\t<h3>");
				writer.Write(res.GetString("MatReinforcementTableTitle", model.RequiredCulture));
				writer.Write("</h3>\r\n");
				writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(materialList, tableDef), model.RequiredCulture));
			});
		}
	}
}
