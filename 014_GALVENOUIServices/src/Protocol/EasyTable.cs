/*
 * Builds a WPF FlowDocument table from data objects that a derived class maps into cells, and a
 * separate two-column explanation group from the same header items. A subclass supplies HeaderList
 * for the columns, Row to turn each data object into RowItem cells, and InitializeConverters,
 * which the base constructor calls. Callers add data with AddTableRow or AddTableRows and then
 * read ResultTable, which rebuilds the whole table from HeaderList and the stored rows on every
 * read. Header names without a subscript and unconverted cell values are first looked up as keys
 * in the ResourceDictionary and fall back to their raw text.
 */
using GALVENO.UI.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;

namespace GALVENO.UI.Services.Protocol
{
    public abstract class EasyTable : IEasyTable
    {
        /// <summary>
        /// Looked up with header names and with unconverted cell values; a missing key yields null,
        /// and the raw text is shown instead.
        /// </summary>
        ResourceDictionary Resources;
        /// <summary>
        /// One entry per added data object, holding the object and the cells Row produced for it,
        /// in insertion order; CreateTable renders rows in this order.
        /// </summary>
        IList<ExtendedRowTableData> TableData;
        /// <summary>
        /// Holds the requests recorded by SetMaxExtremColumn.
        /// </summary>
        IList<ColumnExtrem> ListOfExtremes;

        /// <summary>
        /// CreateTable applies only its Background and FontWeight, and only to the header row.
        /// </summary>
        protected TableHeaderProperties Header;

        /// <summary>
        /// CreateTable copies its border thickness, border brush and margin onto each table it
        /// builds.
        /// </summary>
        protected TableProperties Table;

        /// <summary>
        /// Called from the base constructor through Initialize, so an override runs before the
        /// derived class's constructor body and can rely only on field initializers and the already
        /// stored Resources.
        /// </summary>
        protected abstract void InitializeConverters();

        /// <summary>
        /// Defines the columns in order: one TableColumn, one header cell and one explanation row
        /// per item; if it is null, ResultTable yields null.
        /// </summary>
        public abstract IList<HeaderItem> HeaderList { get; set; }

        /// <summary>
        /// Each returned list should have one item per HeaderList entry, in the same order, because
        /// TableLine adds one cell per item without checking and MarkExremes indexes cells by
        /// header position.
        /// </summary>
        public abstract IList<RowItem> Row(object data);

        /// <summary>
        /// This overload initializes like the other one and then uses the given tableProperties
        /// as Table.
        /// </summary>
        public EasyTable(ResourceDictionary resources, TableProperties tableProperties)
        {
            Resources = resources;
            TableData = new List<ExtendedRowTableData>();
            ListOfExtremes = new List<ColumnExtrem>();
            Initialize();
            // Assigned after Initialize so that it replaces the default TableProperties that
            // Initialize creates.
            Table = tableProperties;
        }

        public EasyTable(ResourceDictionary resources)
        {
            Resources = resources;
            Initialize();
        }

        /// <summary>
        /// Resets Table and Header to their defaults and creates empty row and extreme lists, then
        /// lets the subclass set up its converters; both constructors call it.
        /// </summary>
        private void Initialize()
        {
            Table = new TableProperties();
            Header = new TableHeaderProperties();
            TableData = new List<ExtendedRowTableData>();
            ListOfExtremes = new List<ColumnExtrem>();
            InitializeConverters();
        }

        public DocumentTable ResultTable
        {
            // A new DocumentTable is built on every read, so rows added later appear in the next
            // read and each caller gets its own instance.
            get { return CreateTable(); }
        }

        public IList<HeaderItem> Explanations
        {
            get { return HeaderList; }
        }

        public void AddTableRow(object data, TableRowProperties rowProperties)
        {
            // Row is called now, so the cells reflect the object's state when it is added, not
            // when the table is built.
            TableData.Add(new ExtendedRowTableData(data, Row(data)));
        }

        public void AddTableRows<T>(IEnumerable<T> data)
        {
            // Each item goes through AddTableRow with no row properties, keeping the enumeration
            // order.
            foreach (T se in data)
                AddTableRow(se, null);
        }

        private DocumentTable CreateTable()
        {
            DocumentTable resultTable = new DocumentTable();
            resultTable.BorderThickness = Table.BorderThickness;
            resultTable.BorderBrush = Table.BorderBrush;
            resultTable.Margin = Table.Margin;
            // Read once so the columns and the header row come from the same list even if the
            // property returns a new list on each read.
            var headerList = HeaderList;
            if (headerList == null)
                return null;
            for (int i = 0; i < headerList.Count; i++)
                resultTable.Columns.Add(new TableColumn { Width = headerList[i].ColumnWidth });
            var tableHeader = TableHeader(headerList);
            tableHeader.Background = Header.Background;
            tableHeader.FontWeight = Header.FontWeight;
            // The header row and every data row share this single row group.
            TableRowGroup header = new TableRowGroup();
            header.Rows.Add(tableHeader);

            foreach (var data in TableData)
            {
                TableRow line = TableLine(data.RowItemList);
                header.Rows.Add(line);
            }
            resultTable.RowGroups.Add(header);
            return resultTable;
        }

        public bool IsEmpty
        {
            get { return TableData.Count == 0; }
        }

        /// <summary>
        /// Finds the column for the header item, collects that column's cell from every row and
        /// gives the cell with the largest Value a black font weight; the values must be comparable
        /// with each other for OrderBy. Example: values 3, 7, 7 in rows 0 to 2 sort stably to 3, 7,
        /// 7, LastOrDefault takes the row 2 cell, so among ties the later row is marked.
        /// </summary>
        private void MarkExremes(ColumnExtrem columnExtrem, IList<HeaderItem> headerList)
        {
            int indexColumn = GetIndexColumn(columnExtrem.HeaderItemValue, headerList);
            if (indexColumn < 0)
                return;
            IList<RowItem> column = new List<RowItem>();
            foreach (ExtendedRowTableData line in TableData)
                column.Add(line.RowItemList[indexColumn]);
            var extrem = column.OrderBy(c => c.Value).LastOrDefault();
            int correctValueIndex = column.IndexOf(extrem);
            TableData[correctValueIndex].RowItemList[indexColumn].Properties = new TableCellPropertiess { FontWeight = FontWeights.Black };
        }

        private int GetIndexColumn(HeaderItem headerItem, IList<HeaderItem> headerList)
        {
            // Matches with Equals rather than by reference and returns -1 when no item matches,
            // which makes MarkExremes skip the column.
            var elem = headerList.Where(c => c.Equals(headerItem)).FirstOrDefault();
            return headerList.IndexOf(elem);
        }

        private string GetStringFromResources(string value)
        {
            // A missing key or a non-string resource gives null, which callers treat as a signal
            // to show the raw value.
            return Resources[value] as string;
        }

        private Run CreateRun()
        {
            return new Run();
        }

        private Run CreateRun(string value)
        {
            return new Run(value);
        }

        private LineBreak CreateLineBreak()
        {
            return new LineBreak();
        }

        private Paragraph CreateParagraph()
        {
            return new Paragraph();
        }

        private TableCell CreateTableCell(Paragraph paragraph)
        {
            return new TableCell(paragraph);
        }

        private string GetString(IValueConverter converter)
        {
            // Converts the number 1.0 with the parameter "signOnly" and wraps the converter's text
            // in square brackets for the second line of a header cell.
            return "[" + (string)converter.Convert(1.0, typeof(string), "signOnly", null) + "]";
        }

        private TableCell ColumnHeaderCell(string value, IValueConverter converter)
        {
            Paragraph par = CreateParagraph();
            // The value is tried as a resource key first; if no string resource exists, the value
            // itself is shown.
            string stringValue = GetStringFromResources(value);
            if (stringValue == null)
                par.Inlines.Add(CreateRun(value));
            else
                par.Inlines.Add(CreateRun(stringValue));

            if (converter != null)
            {
                par.Inlines.Add(CreateLineBreak());
                string unit = GetString(converter);
                par.Inlines.Add(CreateRun(unit));
            }
            return CreateTableCell(par);
        }

        /// <summary>
        /// Shows the value as is, without a resource lookup, followed by the subscript text in a
        /// lowered run, then the optional bracketed converter line.
        /// </summary>
        private TableCell ColumnHeaderCell(string value, string lowerIndex, IValueConverter converter)
        {
            Paragraph par = CreateParagraph();
            Run run = CreateRun();
            run.BaselineAlignment = BaselineAlignment.Subscript;
            run.Text = lowerIndex;
            par.Inlines.Add(CreateRun(value));
            par.Inlines.Add(run);
            if (converter != null)
            {
                par.Inlines.Add(CreateLineBreak());
                string unit = GetString(converter);
                par.Inlines.Add(CreateRun(unit));
            }
            return CreateTableCell(par);
        }

        private TableCell ColumnHeaderCell(HeaderItem item)
        {
            // A null SubscriptValue picks the plain overload; a Value that is not a string reaches
            // either overload as null.
            if (item.SubscriptValue == null)
                return ColumnHeaderCell(item.Value as string, item.Converter);

            return ColumnHeaderCell(item.Value as string, item.SubscriptValue, item.Converter);
        }

        public TableRow TableHeader(IList<HeaderItem> listOfItems)
        {
            TableRow tableRow = new TableRow();
            // Presized to the header count, since exactly one cell is added per item.
            tableRow.Cells.Capacity = listOfItems.Count;
            foreach (HeaderItem column in listOfItems)
                tableRow.Cells.Add(ColumnHeaderCell(column));
            return tableRow;
        }

        private TableRow TableLine(IList<RowItem> listOfLines)
        {
            TableRow tableRow = new TableRow();
            foreach (RowItem column in listOfLines)
                tableRow.Cells.Add(LineCell(column));

            return tableRow;
        }

        private TableCell LineCell(RowItem lineDocumentItem)
        {
            if (lineDocumentItem.Converter == null)
            {
                // A null value gives an empty cell with no paragraph and no font weight from
                // Properties.
                if (lineDocumentItem.Value == null)
                    return new TableCell();

                TableCell tableCell = null;
                // The value object itself is the resource key, so a value that names a string
                // resource shows that resource's text.
                string resultString = Resources[lineDocumentItem.Value] as string;
                if (resultString != null)
                {
                    tableCell = new TableCell();
                    tableCell.Blocks.Add(new Paragraph(new Run(resultString)));
                }
                else
                {
                    tableCell = new TableCell();
                    tableCell.Blocks.Add(new Paragraph(new Run(lineDocumentItem.Value.ToString())));
                }
                if (lineDocumentItem.Properties != null)
                    tableCell.FontWeight = lineDocumentItem.Properties.FontWeight;

                return tableCell;
            }
            // The converter is asked for target type double with the item's parameter, and its
            // result is cast with as, so a non-string result is passed on as null.
            var cell = new TableCell(new Paragraph(new Run(lineDocumentItem.Converter.Convert(lineDocumentItem.Value, typeof(double), lineDocumentItem.ConverterParameter, null) as string)));
            if (lineDocumentItem.Properties != null)
                cell.FontWeight = lineDocumentItem.Properties.FontWeight;
            return cell;
        }

        /// <summary>
        /// Only records a maximum-value request for the column; the properties argument is stored
        /// with it.
        /// </summary>
        public void SetMaxExtremColumn(HeaderItem headerItem, TableCellPropertiess properties)
        {
            ListOfExtremes.Add(new ColumnExtrem(headerItem, properties, ColumnExtrem.EnumColumnExtrem.MaxValue));
        }

        private static TableRow ExplanationLine(string value, string explanationOfValue, ResourceDictionary resources)
        {
            TableRow row = new TableRow();
            // The name falls back to the raw value when no string resource exists, but the
            // explanation has no fallback and a missing key gives null.
            string resultValue = resources[value] as string;
            if (resultValue == null)
                resultValue = value;
            string resultMeasurement = resources[explanationOfValue] as string;
            row.Cells.Add(new TableCell(new Paragraph(new Run(resultValue))));
            row.Cells.Add(new TableCell(new Paragraph(new Run(resultMeasurement))));
            return row;
        }

        /// <summary>
        /// Like the other overload, but the name is shown without a resource lookup, followed by a
        /// subscript run; only the explanation is looked up.
        /// </summary>
        private static TableRow ExplanationLine(string value, string lowerIndex, string explanationOfValue, ResourceDictionary resources)
        {
            TableRow row = new TableRow();
            Paragraph paragraph = new Paragraph();
            Run run = new Run();
            run.BaselineAlignment = BaselineAlignment.Subscript;
            run.Text = lowerIndex;
            paragraph.Inlines.Add(new Run(value));
            paragraph.Inlines.Add(run);
            row.Cells.Add(new TableCell(paragraph));

            string resultMeasurement = resources[explanationOfValue] as string;
            row.Cells.Add(new TableCell(new Paragraph(new Run(resultMeasurement))));
            return row;
        }

        /// <summary>
        /// Returns only a row group of two-cell rows, name and explanation, one per item; the
        /// caller must place it in a table and define that table's columns.
        /// </summary>
        public static TableRowGroup PrintExplanationTable(IEnumerable<HeaderItem> explanations, ResourceDictionary resources)
        {
            TableRowGroup rowGroup = new TableRowGroup();

            foreach (HeaderItem header in explanations)
                rowGroup.Rows.Add(ExplanationLine(header, resources));

            return rowGroup;
        }

        private static TableRow ExplanationLine(HeaderItem item, ResourceDictionary resources)
        {
            // Chooses the overload on SubscriptValue as ColumnHeaderCell(HeaderItem) does, so
            // names are localized in the same cases in header cells and explanation rows.
            if (item.SubscriptValue == null)
                return ExplanationLine(item.Value as string, item.ExplanationValue as string, resources);
            return ExplanationLine(item.Value as string, item.SubscriptValue, item.ExplanationValue as string, resources);
        }

        public static string ConvertToString(object value, IValueConverter converter, object parameter = null)
        {
            // Uses the same call as the converter path of LineCell, target type double and a null
            // culture, so it yields the text such a cell would show.
            return converter.Convert(value, typeof(double), parameter, null) as string;
        }
    }

    /// <summary>
    /// One table cell: Value is shown directly or passed through Converter with ConverterParameter;
    /// LineCell reads only FontWeight from Properties.
    /// </summary>
    public class RowItem
    {
        public object Value { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public TableCellPropertiess Properties { get; set; }
    }
}
