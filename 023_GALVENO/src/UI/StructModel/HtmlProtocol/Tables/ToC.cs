/*
 * Writes the table of contents as an HTML table holding a bulleted list of in-page links. Each
 * entry is written only when its print flag in the model's setting is true. The three design group
 * entries also need a non-empty list for their kind, so chapters with no groups get no link.
 * Entries always appear in a fixed order, and each href is a "#" anchor that must match the id of
 * the element it links to.
 */
using System.Resources;
using System.Text;
using GALVENO.Services.Common;
using GALVENO.UI.Common.HtmlProtocol;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables
{
	internal class ToC
	{
		public static PrideZa.ReportTools.Helpers.HelperResult WriteToCTable(ProtocolModel model)
		{
			return new PrideZa.ReportTools.Helpers.HelperResult((writer) =>
			{
				ResourceManager rm = Properties.Resources.ResourceManager;
				ProtocolModelSetting setting = model.Setting;

				// Opening markup: a div and table with class "toc", a header cell holding the
				// localized title, then the cell holding the list.
				writer.Write("\t<div class=\"toc\">\r\n\t<table class=\"toc\">" +
					"\r\n\t<tbody>\r\n\t<tr>\r\n\t<th class=\"toc\">");
				writer.Write(rm.GetString("TableOfContent", model.RequiredCulture));
				writer.Write("</th>\r\n\t</tr>\r\n\t<tr>\r\n\t<td class=\"toc\">\r\n\t<ul class=\"toc" +
					"\">\r\n");

				if (setting.PrintProjectData)
				{
					writer.Write("\t\t<li><a href=\"#ExProjectData\">");
					writer.Write(rm.GetString("ProjectDataTitle", model.RequiredCulture));
					writer.Write("</a></li>\r\n");
				}

				if (setting.PrintDesignMember)
				{
					writer.Write("\t\t<li><a href=\"#ExDesignMembers\">");
					writer.Write(rm.GetString("DMTableTitle", model.RequiredCulture));
					writer.Write("</a></li>\r\n");
				}

				// The three design group entries sit one tab deeper in the output than the other
				// list items.
				if (setting.PrintDesignGroup)
				{
					// Each list is fetched only to test its Count. For example, a model with steel
					// groups but no concrete groups lists only the steel entry.
					if (model.GetListDGConcr1D().Count > 0)
					{
						writer.Write("\t\t\t<li><a href=\"#ExCheckMembersConcr1D\">");
						writer.Write(rm.GetString("DGConcr1DTableTitle", model.RequiredCulture));
						writer.Write("</a></li>\r\n");
					}
					if (model.GetListDGConcr2D().Count > 0)
					{
						writer.Write("\t\t\t<li><a href=\"#ExCheckMembersConcr2D\">");
						writer.Write(rm.GetString("DGConcr2DTableTitle", model.RequiredCulture));
						writer.Write("</a></li>\r\n");
					}
					if (model.GetListDGSteel().Count > 0)
					{
						writer.Write("\t\t\t<li><a href=\"#ExCheckMembersSteel\">");
						writer.Write(rm.GetString("DGSteelTableTitle", model.RequiredCulture));
						writer.Write("</a></li>\r\n");
					}
				}

				if (setting.PrintCss)
				{
					writer.Write("\t\t<li><a href=\"#CSS\">");
					writer.Write(rm.GetString("CssTableTitle", model.RequiredCulture));
					writer.Write("</a></li>\r\n");
				}

				if (setting.PrintMaterial)
				{
					writer.Write("\t\t<li><a href=\"#ExMaterials\">");
					// This link reuses the "Material" resource string, the same header text as the
					// design member table's Material column.
					writer.Write(rm.GetString("Material", model.RequiredCulture));
					writer.Write("</a></li>\r\n");
				}

				if (setting.PrintBOM)
				{
					writer.Write("\t\t<li><a href=\"#BOM\">");
					writer.Write(rm.GetString("BOMTableTitle", model.RequiredCulture));
					writer.Write("</a></li>\r\n");
				}

				// Closes the list, cell, row, body, table and div in the reverse of the order they
				// were opened.
				writer.Write("\t</ul>\r\n\t</td>\r\n\t</tr>\r\n\t</tbody>\r\n\t</table>\r\n\t</div>\r\n");
			});
		}
	}
}
