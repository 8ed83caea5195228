using System.Windows.Data;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// convert values for the column table 
    ///
    /// the problem is that czech language imlements the decimal point for float -> "," instead of "."
    /// </summary>
    public interface IColumnValue
    {
        /// <summary>
        /// Formats the property value for display, so decimal separators follow the culture.
        /// </summary>
        IValueConverter ValueConverter {get;set;}
        string PropertyName { get; set; }
        string Style { get; set; }
        /// <summary>
        /// Controls whether a zero value is allowed in the column.
        /// </summary>
        bool CanBeZero { get; set; }
    }
}
