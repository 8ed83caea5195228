/*
 * Writes the design-member chapter of the HTML report. It takes the localized title and column
 * definitions in the model's culture and fetches DMViewModel rows from GetDMs. It then emits a
 * chapter div whose header and expanded body share the fixed id ExDesignMembers, with "1" appended
 * for the body. The whole list goes into one table, with no drawing option.
 */
using CI.ProjectData;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Properties;
using GALVENO.UI.StructModel.HtmlProtocol.Helpers;
using CI.DataModel;
using System.Collections.Generic;
using PrideZa.ReportTools.Helpers;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables.DG_DM
{
    internal class DMTable {
		public static HelperResult WriteDMListDataTable(ProtocolModel model)
		{
            return new HelperResult(__writer => {
            
string title = Resources.ResourceManager.GetString("DMTableTitle", model.RequiredCulture);
            string id = "ExDesignMembers";
			IEnumerable<TableColumnDefinition> columns = DGAndDMTablesColDef.GetDMTableColDef(model.RequiredCulture);
            IEnumerable<DMViewModel> designGroups = model.GetDMs();

            
            __writer.Write("\t<div class=\"");
            
            __writer.Write("chapter");
            
            __writer.Write("\">\r\n\t\t");
            
            __writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title, id));
            
            __writer.Write("\r\n\r\n\t\t<div class=\"expanded\" id=\"");
            
            __writer.Write(id);
            
            __writer.Write("1\">\r\n\t\t\t");
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(designGroups, columns), model.RequiredCulture)); 
            __writer.Write("\r\n\t\t</div>\r\n\t</div>\r\n");
});
		}	
	}
}
