namespace GALVENO.UI.Common.HtmlProtocol
{
    /// <summary>
    /// What the header and footer page of an HTML report shows: the project's name, number and
    /// author and the file name of the logo.
    /// </summary>
    public interface IHeaderFooterViewModel
    {
        string Author { get; }

        string ProjectName { get; }

        string ProjectNumber { get; }

        string IdeaLogoFileName { get; }
    }
}
