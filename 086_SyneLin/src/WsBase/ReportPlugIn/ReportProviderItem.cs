namespace SyneLin.WsBase.ReportPlugIn
{
    using Common;

    /// <summary>
    /// One provider in the report editor's list, in the order the report takes them.
    /// </summary>
    public class ReportProviderItem
    {
        public ReportProviderItem(IReportProvider provider)
        {
            Provider = provider;
        }

        public IReportProvider Provider { get; private set; }
    }
}
