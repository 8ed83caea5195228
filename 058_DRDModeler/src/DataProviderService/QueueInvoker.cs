namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// The DRD service's hidden string table (its licence client's texts, read by number). It decodes
    /// nothing: a text comes back as its key ("#92").
    /// </summary>
    internal static class QueueInvoker
    {
        internal static string ShowOptions(int key)
        {
            return "#" + key;
        }
    }
}
