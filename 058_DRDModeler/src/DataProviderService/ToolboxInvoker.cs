namespace DRDModeler.DataProviderService
{
    internal sealed class ToolboxInvoker
    {
        internal static string ShowOptions(System.Text.Encoding encoding, byte[] bytes) => encoding.GetString(bytes);
    }
}
