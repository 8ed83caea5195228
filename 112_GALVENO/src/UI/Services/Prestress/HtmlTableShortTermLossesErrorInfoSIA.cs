/*
 * Builds a one-column protocol table that shows the short-term-loss error text of one tendon
 * result. Table makes the view model passed to the constructor the only row and binds the column
 * to its ErrorInfoSTL property. It returns null instead when that text is empty.
 */
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Prestress;
using System.Collections.Generic;
using System.Web;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTableShortTermLossesErrorInfoSIA : HtmlTable
    {
        private TendonLossesViewModel tendonResult = null;

        public HtmlTableShortTermLossesErrorInfoSIA(ResourceDictionary resources, TendonLossesViewModel tendonResult)
            : base(resources)
        {
            this.tendonResult = tendonResult;
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition col1 = new TableColumnDefinition("ErrorInfoSTL", null, null);
            List<TableColumnDefinition> colDef = new List<TableColumnDefinition>();
            colDef.Add(col1);

            List<object> chapters = new List<object>();
            chapters.Add(this.tendonResult);

            // Only an exactly empty text suppresses the table; a null ErrorInfoSTL is not equal to
            // string.Empty, so a table is still built in that case.
            if (chapters.Count == 0 || this.tendonResult.ErrorInfoSTL == string.Empty)
            {
                return null;
            }

            SimpleTable errorInfoSTL = new SimpleTable(chapters, colDef) { UseAlternatingRowBackground = true };

            return errorInfoSTL;
        }
    }
}
