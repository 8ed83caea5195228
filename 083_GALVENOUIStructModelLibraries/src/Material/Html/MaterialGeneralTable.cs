using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Material.Html;
using GALVENO.UI.StructModel.Libraries.Properties;
using PrideZa.ReportTools.Helpers;
using ProtocolHelpers = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	/// <summary>
	/// Controller for writing material general table.
	/// </summary>
	internal class MaterialGeneralTable
	{
		/// <summary>
		/// Writing is deferred: the lambda runs only when the result is rendered, reading the list
		/// and culture from the model at that time.
		/// </summary>
		public static HelperResult WriteMaterialGeneralListTable(MaterialReportModel model)
		{
			return new HelperResult(writer =>
			{
				var res = Resources.ResourceManager;
				var tableDef = MaterialGeneralTableColDef.GetMaterialGeneralColDef(model.RequiredCulture);

				var materialList = model.GetMaterialGeneral();
				writer.Write("\t<h3>");
				writer.Write(res.GetString("MatGeneralTableTitle", model.RequiredCulture));
				writer.Write("</h3>\r\n");
				// The heading is written first so the table follows it in the output.
				writer.Write(ProtocolHelpers.WriteSimpleTable(new SimpleTable(materialList, tableDef), model.RequiredCulture));
			});
		}


		/// <summary>
		/// Timber rows use the same column set as the general table, so both need Name, Poisson and
		/// UnitMass properties.
		/// </summary>
		public static HelperResult WriteMaterialTimberListTable(MaterialReportModel model)
		{
			return new HelperResult(writer =>
			{
				var res = Resources.ResourceManager;
				var tableDef = MaterialGeneralTableColDef.GetMaterialGeneralColDef(model.RequiredCulture);

				var materialList = model.GetMaterialTimber();
				writer.Write("\t<h3>");
				writer.Write(res.GetString("MatTimberTableTitle", model.RequiredCulture));
				writer.Write("</h3>\r\n");
				writer.Write(ProtocolHelpers.WriteSimpleTable(new SimpleTable(materialList, tableDef), model.RequiredCulture));
			});
		}

	}
}
