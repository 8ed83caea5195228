namespace PrideZa.ReportTools.ReportModel
{
    /// <summary>
    /// A chapter's header in a report: its text and level, the ID it is reached by, and whether
    /// it can collapse its content or carries a link back to the top of the page.
    /// </summary>
    public class ChapterHeader
    {
        public int Level { get; set; }

        public string Header { get; set; }

        public string ID { get; set; }

        public bool CanCollapse { get; set; }

        public bool CanScrollTop { get; set; }

        /// <summary>The line under the header's text (the member app's sections put the application's version there).</summary>
        public string Subtitle { get; set; }
    }
}
