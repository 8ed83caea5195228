/*
 * Writes the material chapter of a report through a HelperResult whose callback writes to the
 * supplied writer. The callback opens a chapter div with a header and an expandable div. It then
 * writes the steel, concrete, reinforcement and prestressing steel tables for whichever design
 * code the model reports, EN or SIA. Timber and general tables are added for either code, and the
 * two divs are closed at the end.
 */
using GALVENO.UI.StructModel.Libraries.Material.Html.EN;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Text;
using PrideZa.ReportTools.Helpers;
using GALVENO.UI.StructModel.Libraries.Material.Html.SIA;
using GALVENO.UI.StructModel.Libraries.Properties;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	public static class MaterialTable
	{
		public static HelperResult WriteMaterialTable(MaterialReportModel model)
		{
			return new HelperResult((writer) =>
			{
				// The title is looked up in the model's culture; the variable named fabrication
				// holds this chapter title.
				string fabrication = Resources.ResourceManager.GetString("MaterialTableTitle", model.RequiredCulture);
				// Shared by the header and the expandable div, whose id gets "1" appended, giving
				// "ExMaterials1".
				string idAttr = "ExMaterials";
				writer.Write("\t<div class=\"");
				writer.Write("chapter");
				writer.Write("\">\r\n\t\t");
				writer.Write(ProtocolHelpersCs.WriteChapterHeader1(fabrication, idAttr));
				writer.Write("\r\n\r\n\t\t<div class=\"");
				writer.Write("expanded");
				writer.Write("\" id=\"");
				writer.Write(idAttr);
				writer.Write("1\">\r\n");
				// EN and SIA are checked independently, so a design code other than these two
				// writes none of the four code-specific tables.
				if (model.GetDesignCode() == CountryCode.EN)
				{
					if (model.IsMaterialSteel())
					{
						writer.Write(MaterialENSteelTable.WriteMaterialSteelListTable(model));
					}
					if (model.IsMaterialConcrete())
					{
						writer.Write(MaterialENConcreteTable.WriteMaterialConcreteListTable(model));
					}
					if (model.IsMaterialReinf())
					{
						writer.Write(MaterialENReinfTable.WriteMaterialReinfListTable(model));
					}
					if (model.IsMaterialPrestressSteel())
					{
						writer.Write(MaterialENPrestressSteelTable.WriteMaterialReinfListTable(model));
					}
				}
				writer.Write("\t\t\t\r\n");
				if (model.GetDesignCode() == CountryCode.SIA)
				{
					if (model.IsMaterialSteel())
					{
						writer.Write(MaterialSIASteelTable.WriteMaterialSteelListTable(model));
					}
					if (model.IsMaterialConcrete())
					{
						writer.Write(MaterialSIAConcreteTable.WriteMaterialConcreteListTable(model));
					}
					if (model.IsMaterialReinf())
					{
						writer.Write(MaterialSIAReinfTable.WriteMaterialReinfListTable(model));
					}
					if (model.IsMaterialPrestressSteel())
					{
						writer.Write(MaterialSIAPrestressSteelTable.WriteMaterialReinfListTable(model));
					}
				}
				writer.Write("\r\n");
				// Timber and general tables do not depend on the design code and both come from
				// MaterialGeneralTable.
				if (model.IsMaterialTimber())
				{
					writer.Write(MaterialGeneralTable.WriteMaterialTimberListTable(model));
				}
				writer.Write("\r\n\r\n");
				if (model.IsMaterialGeneral())
				{
					writer.Write(MaterialGeneralTable.WriteMaterialGeneralListTable(model));
				}
				writer.Write("\r\n\t\t</div>\r\n\t</div>\r\n");
			});
		}
	}
}
