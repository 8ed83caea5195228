namespace SyneLin.Common
{
    /// <summary>
    /// Something that gives content to a project's report (the program's main plug-in, each
    /// plug-in, a presenter): the report plug-in keeps the list of them in the order the
    /// report takes them.
    /// </summary>
    public interface IReportProvider
    {
    }
}
