/*
 * Builds report tables from check results. Columns are registered as header/value pairs, filtered
 * by an optional list of visible property names. Then, for each result, the matching properties
 * are read by reflection, reduced and converted to display strings. Only one row is buffered at a
 * time: each Collect call replaces the previous row, so the caller must read GetColumnValuesArray
 * or GetUnassignedColumnValuesArray before collecting the next result. Registered columns also
 * feed the design-data column definitions and the explanation tables. SetVisibleProperties must
 * come before RegCol, because filtering happens only when a column is registered.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Reflection;
using System.Resources;
using GALVENO.UI.Common.HtmlProtocol;
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;

namespace ConModeler.Report.HtmlReport
{
    public class ReportTableManager
    {
        #region Fields

        /// <summary>
        /// Resource lookups for design-data titles go through this manager, using the current UI
        /// culture rather than cultureInfo.
        /// </summary>
        private ResourceManager Res { get; set; }

        private CultureInfo cultureInfo { get; set; }

        /// <summary>
        /// Cells of the most recently collected row, as value/attribute pairs, ready for
        /// ConnReportHelper.AppendTableLineWithAttributes.
        /// </summary>
        List<Tuple<string, string>> columnValues = new List<Tuple<string, string>>();

        /// <summary>
        /// A dictionary, so registering the same header key twice makes Add throw an
        /// ArgumentException.
        /// </summary>
        private IDictionary<IColumnHeader, IColumnValue> columns { get; set; }

        private IList<string> visibleProperties { get; set; }

        /// <summary>
        /// Raw converter results of the last CollectUnassignedRowData call, without styles.
        /// </summary>
        IList<object> unassignedColumnValues = new List<object>();
        #endregion

        #region Constructor

        public ReportTableManager(CultureInfo cultureInfo)
        {
            this.cultureInfo = cultureInfo;
            this.Res = Properties.Resources.ResourceManager;
            this.columns = new Dictionary<IColumnHeader, IColumnValue>();
            this.visibleProperties = new List<string>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Set list of visible properties
        /// </summary>
        /// <param name="visibleProperties"></param>
        public void SetVisibleProperties(IList<string> visibleProperties)
        {
            // Keeps the caller's list reference rather than a copy; passing null makes the next
            // RegCol throw a NullReferenceException.
            this.visibleProperties = visibleProperties;
        }

        /// <summary>
        /// A column is kept when its property is listed, when visibleByDefault is set, or when the
        /// visible list is empty, which means "show everything". With the list ["Name"], a
        /// "LoadCase" column is dropped unless visibleByDefault is true.
        /// </summary>
        public void RegCol(IColumnHeader reportHeader, IColumnValue columnValue, bool visibleByDefault = false)
        {
            if ((visibleProperties.Contains(columnValue.PropertyName) | visibleByDefault) || visibleProperties.Count == 0)
            {
                columns.Add(reportHeader, columnValue);
            }
        }

        /// <summary>
        /// Bypasses the visible-property list completely; only the visible flag decides whether the
        /// column is registered.
        /// </summary>
        public void RegBaseCol(IColumnHeader reportHeader, IColumnValue columnValue, bool visible)
        {
            if (visible)
            {
                columns.Add(reportHeader, columnValue);
            }
        }

        /// <summary>
        /// Rebuilds the row buffer with one cell for each main-table column whose property exists
        /// and is readable on the runtime type of checkResData. Columns with no such property add
        /// no cell.
        /// </summary>
        public void CollectRowData(BaseCheckResData checkResData, bool firstPass = false, string imageStr = null, int rowNum = 0)
        {
            columnValues = new List<Tuple<string, string>>();

            // On the first row of a group an image cell spanning rowNum rows is placed first;
            // later rows of the group leave it out so the spanned cell is not duplicated.
            if (firstPass)
            {
                columnValues.Add(new Tuple<string, string>(imageStr, "rowspan=\"" + rowNum.ToString() + "\""));
            }

            Type crdType = checkResData.GetType();

            var mainTableValues = this.columns.Where(c => c.Key.TableType == TableType.MainTable);

            // loop through all columns colected for the reporting in this report (all columns in all tables)
            foreach (var columnValue in mainTableValues)
            {
                foreach (var checkProperty in crdType.GetProperties())
                {
                    if (checkProperty.CanRead && checkProperty.Name.Equals(columnValue.Value.PropertyName))
                    {
                        // get the value of the ptoperty used in this columnHeader
                        var value = crdType.GetProperty(columnValue.Value.PropertyName).GetValue(checkResData, null);

                        // for list we take the maximum - in case of beam stresses ratio for example
                        if (value is IList<double>)
                        {
                            // Lists are reduced to their largest element; an empty list makes Max
                            // throw an InvalidOperationException.
                            value = (value as IList<double>).Max();
                        }

                        // For columns that must not show zero, a boxed double equal to 0 becomes
                        // NaN before conversion, so the converter can render it as empty.
                        if (!columnValue.Value.CanBeZero)
                        {
                            ConvertNonCalculatedValues(ref value);
                        }

                        // convert the value according to the column header format
                        columnValues.Add(new Tuple<string, string>((string)columnValue.Value.ValueConverter.Convert(value, typeof(string), null, cultureInfo), columnValue.Value.Style));
                    }
                }
            }
        }

        /// <summary>
        /// Same matching as CollectRowData, but without the image cell, the zero-to-NaN step or
        /// styles; it stores the converter output uncast.
        /// </summary>
        public void CollectUnassignedRowData(BaseCheckResData checkResData)
        {
            this.unassignedColumnValues = new List<object>();
            Type crdType = checkResData.GetType();

            var mainTableValues = this.columns.Where(c => c.Key.TableType == TableType.MainTable);

            // loop through all columns colected for the reporting in this report (all columns in all tables)
            foreach (var columnValue in mainTableValues)
            {
                foreach (var checkProperty in crdType.GetProperties())
                {
                    if (checkProperty.CanRead && checkProperty.Name.Equals(columnValue.Value.PropertyName))
                    {
                        // get the value of the ptoperty used in this columnHeader
                        var value = crdType.GetProperty(columnValue.Value.PropertyName).GetValue(checkResData, null);

                        // for list we take the maximum - in case of beam stresses ratio for example
                        if (value is IList<double>)
                        {
                            value = (value as IList<double>).Max();
                        }

                        // convert the value according to the column header format
                        this.unassignedColumnValues.Add(columnValue.Value.ValueConverter.Convert(value, typeof(string), null, cultureInfo));
                    }
                }
            }
        }

        public bool IsAnyDesignTableData()
        {
            return columns.Any(c => c.Key.TableType == TableType.DesignData);
        }

        /// <summary>
        /// Builds definitions only for design-data columns whose header is a ColNameHead, where
        /// Title is used as a resource key, or a ColValHead, where its own text is used; other
        /// header types are skipped.
        /// </summary>
        public IList<TableColumnDefinition> GetDesignDataTableColumnDefinitions()
        {
            IList<TableColumnDefinition> designTableDefs = new List<TableColumnDefinition>();
            var designTableValues = this.columns.Where(c => c.Key.TableType == TableType.DesignData);

            foreach (var columnValue in designTableValues)
            {
                if (columnValue.Key is ColNameHead)
                {
                    designTableDefs.Add(new TableColumnDefinition(columnValue.Value.PropertyName, Res.GetString((columnValue.Key as ColNameHead).Title), columnValue.Value.ValueConverter));
                }
                else if (columnValue.Key is ColValHead)
                {
                    designTableDefs.Add(new TableColumnDefinition(columnValue.Value.PropertyName, columnValue.Key.GetString(false), columnValue.Value.ValueConverter));
                }
            }

            return designTableDefs;
        }

        /// <summary>
        /// Writes a two-cell symbol/explanation row for every registered ColValHead, whatever its
        /// table type.
        /// </summary>
        public void AddSeparatedExplanations(StringBuilder sb)
        {
            foreach (var header in this.columns.Keys.Where(c => c is ColValHead))
            {
                ConnReportHelper.AppendTableLine(sb, header.GetString(false), (header as ColValHead).GetExplanationString());
            }
        }

        /// <summary>
        /// The Contains check keeps each explanation item once, even when several builders add to
        /// the same shared list.
        /// </summary>
        public void AddSummaryExplanations(IList<ExplanationTableItem> explanationTable)
        {
            foreach (var header in this.columns.Keys.Where(c => c is ColValHead))
            {
                if(!explanationTable.Contains((header as ColValHead).explanationTableItem))
                    explanationTable.Add((header as ColValHead).explanationTableItem);
            }
        }

        /// <summary>
        /// Uses the same main-table filter and dictionary enumeration as CollectRowData, so header
        /// order matches the order of the cells collected for each row.
        /// </summary>
        public string[] GetHeaderArray()
        {
            return this.columns.Keys.Where(c => c.TableType == TableType.MainTable).Select(el => el.GetString(true)).ToArray();
        }

        public Tuple<string, string>[] GetColumnValuesArray()
        {
            return columnValues.ToArray();
        }

        public object[] GetUnassignedColumnValuesArray()
        {
            return this.unassignedColumnValues.ToArray();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Convert non-calculated values in check results as NaN to show it in the report as empty values.
        /// </summary>
        /// <param name="value"></param>
        private void ConvertNonCalculatedValues(ref object value)
        {
            // Only a boxed double is affected; an int zero or any other type passes through
            // unchanged.
            if (value is double && (double)value == 0)
            {
                value = double.NaN;
            }
        }

        #endregion
    }
}
