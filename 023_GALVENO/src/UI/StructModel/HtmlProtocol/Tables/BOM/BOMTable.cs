/*
 * Writes the bill-of-material chapter of the HTML report from a BOMReportModel. It looks up
 * localized titles in the required culture, fetches column definitions and record lists, and emits
 * a chapter div whose header and collapsible body share a fresh GUID-based id. The body exists
 * only when concrete-group, steel or 2D records are present. Within it the summaries, the
 * reinforcement bar table, the rib note and the price table come before the detailed
 * concrete-group, 2D and steel tables. Every table goes through ProtocolHelpersCs.WriteSimpleTable
 * with the model's culture.
 */
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.HtmlProtocol.Helpers;
using PrideZa.ReportTools.Helpers;
using GALVENO.UI.StructModel.Properties;
using System.Resources;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables.BOM
{
    public static class BOMTable
    {
        public static HelperResult WriteBOMTable(BOMReportModel model)
        {
            return new HelperResult(__writer => {
            
ResourceManager rm = Resources.ResourceManager;

            string title = rm.GetString("BOMTableTitle", model.RequiredCulture);
            string titleConcreteMember = rm.GetString("ConcreteMembersTitle", model.RequiredCulture);
            string titleConcreteMember2D = rm.GetString("ConcreteMembers2DTitle", model.RequiredCulture);
            string titleSteelMembers = rm.GetString("SteelMembersTitle", model.RequiredCulture);
            string titleConcreteSummary = rm.GetString("ConcreteSummaryTitle", model.RequiredCulture);
            string titleSteelSummary = rm.GetString("SteelSummaryTitle", model.RequiredCulture);
            string titlePrice = rm.GetString("Price", model.RequiredCulture);
            string titleRibs = rm.GetString("RibInBOM", model.RequiredCulture);

            // A new GUID on each call keeps the chapter id unique even if the chapter is written
            // more than once into one page; the body div below uses this id with "1" appended, so
            // "BOM…" becomes "BOM…1".
            string id = "BOM" + System.Guid.NewGuid().ToString();

            var concreteMemberCol = BOMTablesColDef.GetBOMTableConcreteColDef(model);
            var steelMembersCol = BOMTablesColDef.GetBOMTableSteelColDef(model);
            var concreteMembers2DCol = BOMTablesColDef.GetBOMTableConcrete2DColDef(model);
            var summaryCol = BOMTablesColDef.GetBOMSummaryTableColDef(model);
            var reinrfCol = BOMTablesColDef.GetColumnReinfBarsLengthTableColDef(model);
            var summaryColSteel = BOMTablesColDef.GetBOMSummarySteelTableColDef(model);
            var priceCol = BOMTablesColDef.GetPriceTableColDef(model);

            var bom = model.GetBOMForConcreteGroups();
            var bomSteel = model.GetBOMForSteelMembers();
            var bom2D = model.GetBOMForConcrete2DMembers();
            var summaryConcr = model.GetBOMSummaryConcrete();
            var summarySteel = model.GetBOMSummarySteel();
            var priceTable = model.GetPriceTableModel();

            
            __writer.Write("\t<div class=\"");
            
            __writer.Write("chapter");
            
            __writer.Write("\">\r\n\t\t");
            
            __writer.Write(ProtocolHelpersCs.WriteChapterHeader1(title, id));
            
            __writer.Write("\r\n");
             // The body is written only when there are concrete-group, 2D concrete or steel records;
             // otherwise just the header appears.
             if (bom.Count > 0 || bomSteel.Count > 0 || bom2D.Count > 0) { 
            __writer.Write("\t\t\t<div class=\"expanded\" id=\"");
            
            __writer.Write(id);
            
            __writer.Write("1\">\r\n\t\t\t\r\n\t\t\t");
            
            __writer.Write("\r\n");
             // The summary getter always returns a one-row list, so it is bomSteel.Count that
             // decides whether the steel summary appears.
             if (summarySteel != null && bomSteel.Count > 0) { 
            __writer.Write("\t\t\t\t<h3>");
            
            __writer.Write(titleSteelSummary);
            
            __writer.Write("</h3>\r\n");
             __writer.Write("\t\t\t\t<div>\r\n\t\t\t\t"); 
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(summarySteel, summaryColSteel), model.RequiredCulture)); 
            __writer.Write("\r\n\t\t\t\t</div>            \r\n");
             } 
             if (summaryConcr != null && bom.Count > 0) { 
            __writer.Write("\t\t\t\t<h3>");
            
            __writer.Write(titleConcreteSummary);
            
            __writer.Write("</h3>\r\n");
             __writer.Write("\t\t\t\t<div>\r\n\t\t\t\t"); 
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(summaryConcr, summaryCol), model.RequiredCulture)); 
            __writer.Write("\r\n\t\t\t\t</div>            \r\n");
             } 
             // This bar-length table depends only on the concrete summation record's
             // ReinfBarsList, not on bom.Count, so it follows whatever bars that record carries;
             // summaryConcr[0] can be read because the summary getter always returns one element.
             if (summaryConcr.Count > 0 && summaryConcr[0].ReinfBarsList.Count > 0) { 
            __writer.Write("\t\t\t\t\t<div>\r\n\t\t\t\t\t");
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(summaryConcr[0].ReinfBarsList, reinrfCol), model.RequiredCulture)); 
            __writer.Write("\r\n\t\t\t\t\t</div>\r\n");
             } 
            __writer.Write("\t\t\t");
            
            __writer.Write("\r\n");
             // The rib note is a single localized sentence placed under the summaries, driven by
             // the flag the model cached when it was built.
             if (model.IsAnyRibInBOM()) { 
            __writer.Write("\t\t\t\t\t<br/>\r\n");
            __writer.Write("\t\t\t\t\t<span>\r\n\t\t\t\t\t");
            
            __writer.Write(titleRibs);
            
            __writer.Write("\r\n\t\t\t\t\t</span>\r\n");
             } 
             // The price table needs PrintBOMPrice, set from the constructor argument or assigned
             // later, and at least one price row from the view model.
             if(model.PrintBOMPrice && priceTable != null && priceTable.Count > 0) { 
            __writer.Write("\t\t\t\t<h3>");
            
            __writer.Write(titlePrice);
            
            __writer.Write("</h3>\r\n");
             __writer.Write("\t\t\t\t<div>\r\n\t\t\t\t"); 
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(priceTable, priceCol), model.RequiredCulture)); 
            __writer.Write("\r\n\t\t\t\t</div>            \r\n");
             } 
            __writer.Write("\t\t\t");
            
            __writer.Write("\r\n");
             // The detailed tables follow in fixed order: concrete groups, then 2D concrete
             // members, then steel members. Each heading is written only with its rows, so a kind
             // with no records leaves no empty heading.
             if (bom.Count > 0) { 
            __writer.Write("\t\t\t\t<h3>");
            
            __writer.Write(titleConcreteMember);
            
            __writer.Write("</h3>\r\n");
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(bom, concreteMemberCol), model.RequiredCulture)); 
             } 
            __writer.Write("\r\n");
             if (bom2D.Count > 0) { 
            __writer.Write("\t\t\t\t<h3>");
            
            __writer.Write(titleConcreteMember2D);
            
            __writer.Write("</h3>\r\n");
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(bom2D, concreteMembers2DCol), model.RequiredCulture)); 
             } 
            __writer.Write("\r\n");
             if (bomSteel.Count > 0) { 
            __writer.Write("\t\t\t\t<h3>");
            
            __writer.Write(titleSteelMembers);
            
            __writer.Write("</h3>\r\n");
             __writer.Write(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(bomSteel, steelMembersCol), model.RequiredCulture)); 
             } 
            // Closes the expanded body div; the chapter div is closed after the if, so output that
            // has only the header stays well formed.
            __writer.Write("\t\t\t\r\n\t\t\t</div>\r\n");
             } 
            __writer.Write("\t</div>\r\n");
});
		}
    }
}
