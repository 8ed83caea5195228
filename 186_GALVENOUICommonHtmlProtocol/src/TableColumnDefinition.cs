using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.Common.HtmlProtocol
{
    /// <summary>
    /// One column of a SimpleTable: the path of the value in the row object, the header, the
    /// converters that turn the value into the cell's text and the explanation of the header's
    /// symbol that is listed under the table.
    /// </summary>
    public class TableColumnDefinition
    {
        public TableColumnDefinition(string bindingPath = null, string columnHeader1Name = null, IValueConverter converter = null, string explanation = null, bool writeExplanation = true, bool IsUlsHeaderHighlighted = false, string bindingPathHeader1 = null)
        {
            this.BindingPath = bindingPath ?? bindingPathHeader1;
            this.ColumnHeader1Name = columnHeader1Name;
            this.Converter = converter;
            this.Explanation = explanation;
            this.WriteExplanation = writeExplanation;
            this.IsUlsHeaderHighlighted = IsUlsHeaderHighlighted;
        }

        /// <summary>
        /// A column whose header is a value looked up in a resource dictionary (its text, or none
        /// where the dictionary has no such entry).
        /// </summary>
        public TableColumnDefinition(string bindingPath, object columnHeader1Name, IValueConverter converter, string explanation, bool writeExplanation)
            : this(bindingPath, columnHeader1Name?.ToString(), converter, explanation, writeExplanation)
        {
        }

        public TableColumnDefinition(string propertyName, string displayName)
            : this(propertyName, displayName, null)
        {
        }

        public TableColumnDefinition(string propertyName, string displayName, IValueConverter converter)
            : this(bindingPath: propertyName, columnHeader1Name: displayName, converter: converter)
        {
        }

        /// <summary>
        /// A column whose header also gives a unit: the header converter's text (a unit the
        /// report chose, such as a currency per kilogram) stands in brackets after the name.
        /// Taken as an object, so that a fourth argument given as a string or as null stays the
        /// explanation of the first form.
        /// </summary>
        public TableColumnDefinition(string bindingPath, string columnHeader1Name, IValueConverter converter, object headerConverter)
            : this(bindingPath, columnHeader1Name, converter, headerConverter as IValueConverter, null)
        {
        }

        /// <summary>
        /// As the four-argument form, with the explanation listed when it is given; either
        /// converter may be null.
        /// </summary>
        public TableColumnDefinition(string bindingPath, string columnHeader1Name, IValueConverter converter, IValueConverter headerConverter, string explanation)
            : this(bindingPath, columnHeader1Name, converter, explanation, true)
        {
            this.HeaderConverter = headerConverter;
        }

        /// <summary>A column whose header is given as HTML markup (a symbol written as markup).</summary>
        public TableColumnDefinition(string bindingPath, System.Web.HtmlString columnHeader1Name, IValueConverter converter, string explanation)
            : this(bindingPath, columnHeader1Name?.ToHtmlString(), converter, explanation, true)
        {
        }

        /// <summary>Path of the value in the row object; dots go into nested objects.</summary>
        public string BindingPath { get; set; }

        public string ColumnHeader1Name { get; set; }

        public IValueConverter Converter { get; set; }

        /// <summary>Gives the header's unit (its "htmlSign"); null: the unit of the value's converter where that is a unit converter.</summary>
        public IValueConverter HeaderConverter { get; set; }

        public object ConverterParameter { get; set; }

        public string Explanation { get; set; }

        public bool WriteExplanation { get; set; }

        public bool IsUlsHeaderHighlighted { get; set; }

        public string ToolTip { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Center;

        public GridLength Width { get; set; } = GridLength.Auto;

        /// <summary>Number of rows the cell spans; the cell is written only on the first of them.</summary>
        public int RowSpanCount { get; set; } = 1;

        /// <summary>The column is written on a row of its own under the other cells.</summary>
        public bool ColumnAsRow { get; set; }

        /// <summary>1-based column where a ColumnAsRow cell begins; it spans to the last column.</summary>
        public int ColumnAsRowBegin { get; set; } = 1;

        /// <summary>The column only adds its symbol to the explanation list and is not written.</summary>
        public bool OnlyForExplanations { get; set; }

        /// <summary>A double NaN value is written as a hyphen.</summary>
        public bool ConvertValueNaN2Hyphen { get; set; }

        /// <summary>Sub-columns under this header (a two-level header).</summary>
        public IEnumerable<TableColumnDefinition> ColumnsDefinition { get; set; }
    }
}
