namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// Header of a report column table.
    /// </summary>
    public interface IColumnHeader
    {
        /// <summary>
        /// Returns header name
        /// </summary>
        string GetString(bool appendUnit = true);

        /// <summary>
        /// Tells which table the header belongs to, main results or design data.
        /// </summary>
        TableType TableType { get; set; }
    }
}
