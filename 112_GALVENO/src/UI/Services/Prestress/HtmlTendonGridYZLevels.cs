/*
 * Builds a one-column report table listing the levels of a TendonGridYZPointsVM, and returns null
 * when there is no view model or no levels.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTendonGridYZLevels : HtmlTable
    {
        TendonGridYZPointsVM tendonGridYZVM;

        public HtmlTendonGridYZLevels(TendonGridYZPointsVM tendonGridYZVM, ResourceDictionary resources) : base(resources) {
            this.tendonGridYZVM = tendonGridYZVM;
        }

        public override SimpleTable Table() {
            if (tendonGridYZVM == null || tendonGridYZVM.Levels == null || !tendonGridYZVM.Levels.Any()) {
                return null;
            }
            // The header is LevelFrom followed by square brackets holding the PLConverter output
            // for 1.0 with the "htmlSign" parameter in the current culture. The column itself has
            // no converter, so level values are shown unconverted.
            TableColumnDefinition level = new TableColumnDefinition("Level", tendonGridYZVM.LevelFrom + " [" + new PLConverter().Convert(1.0, typeof(string), "htmlSign", System.Globalization.CultureInfo.CurrentCulture)+ "]", null);

            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(level); 

            List<object> table = new List<object>();
            table.AddRange(tendonGridYZVM.Levels);
             
            // This point is reached only with at least one level, because the guard above already
            // returned for empty Levels.
            if (table.Count == 0) {
                return null; 
            }
            return new SimpleTable(table, columns) { UseAlternatingRowBackground = true }; 
        }
    }
}
