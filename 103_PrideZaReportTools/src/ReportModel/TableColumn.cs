namespace PrideZa.ReportTools.ReportModel
{
    /// <summary>A column of a Table; a blank header writes an empty header cell.</summary>
    public class TableColumn
    {
        public string Header { get; set; }
    }
}
