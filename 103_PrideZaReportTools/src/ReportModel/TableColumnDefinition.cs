using System.Windows.Data;

namespace PrideZa.ReportTools.ReportModel
{
    /// <summary>
    /// One column of a report's SimpleTable: the HTML protocol's column definition under the report
    /// model's name.
    /// </summary>
    public class TableColumnDefinition : GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition
    {
        public TableColumnDefinition(string propertyName, string displayName, IValueConverter converter)
            : base(propertyName, displayName, converter)
        {
        }
    }
}
