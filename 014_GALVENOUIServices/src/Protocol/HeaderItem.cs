using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.Services.Protocol
{
    /// <summary>
    /// A column of a report table: its title (a resource key or the text itself), the title's
    /// subscript, the converter whose unit is shown below the title, the explanation of the
    /// symbol, and the column's width.
    /// </summary>
    public class HeaderItem
    {
        public object Value { get; set; }

        public string SubscriptValue { get; set; }

        public IValueConverter Converter { get; set; }

        public object ExplanationValue { get; set; }

        public GridLength ColumnWidth { get; set; } = GridLength.Auto;
    }
}
