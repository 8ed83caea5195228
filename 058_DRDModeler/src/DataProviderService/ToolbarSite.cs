namespace DRDModeler.DataProviderService
{
    internal sealed class ToolbarSite
    {
        internal static byte[] ShowOptions(string text) => System.Convert.FromBase64String(text);
    }
}
