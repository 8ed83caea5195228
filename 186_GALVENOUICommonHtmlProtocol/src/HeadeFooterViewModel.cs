namespace GALVENO.UI.Common.HtmlProtocol
{
    /// <summary>
    /// The header and footer data of a report, filled by the report's maker from its project data.
    /// </summary>
    public class HeadeFooterViewModel : IHeaderFooterViewModel
    {
        public string Author { get; set; }

        public string ProjectName { get; set; }

        public string ProjectNumber { get; set; }

        public string IdeaLogoFileName { get; set; }
    }
}
