using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Properties;
using PrideZa.ReportTools.Helpers;

namespace GALVENO.UI.StructModel.Libraries.Material.Html.EN
{
	/// <summary>
	/// Writes the concrete table of the materials chapter for the Eurocode code: a heading and one
	/// row for each concrete material of the report model.
	/// </summary>
	internal class MaterialENConcreteTable
	{
		public static HelperResult WriteMaterialConcreteListTable(MaterialReportModel model)
		{
			return new HelperResult(writer =>
			{
				var res = Resources.ResourceManager;
				var tableDef = MaterialENTableColDef.GetMaterialConcreteENColDef(model.RequiredCulture);

				var materialList = model.GetMaterialConcreteEN();
				writer.Write("\t<h3>");
				writer.Write(res.GetString("MatConcreteTableTitle", model.RequiredCulture));
				writer.Write("</h3>\r\n");
				writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(materialList, tableDef), model.RequiredCulture));
			});
		}
	}
}
