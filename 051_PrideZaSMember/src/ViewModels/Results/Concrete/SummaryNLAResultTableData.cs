namespace PrideZa.SMember.ViewModels.Results.Concrete
{
    using PrideZa.Structure.Presentation.ResultsData;

    /// <summary>
    /// Plain row data for the nonlinear summary table; values are set by the caller, with no
    /// validation.
    /// </summary>
    internal class SummaryNLAResultTableData : INLAResultTableData
    {
        #region public methods

        public int SectionId { get; set; }

        public string Group { get; set; }

        public string Name { get; set; }

        public double PositionX { get; set; }

        public double Utilization { get; set; }

        public bool Status { get; set; }
        #endregion

        /// <summary>
        /// A row's value as the summary table's group aggregate orders the rows: its utilization.
        /// </summary>
        public static explicit operator double(SummaryNLAResultTableData data) => data.Utilization;
    }
}
