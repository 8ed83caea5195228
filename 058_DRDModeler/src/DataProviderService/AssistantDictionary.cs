namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// The licensing link's table of its hidden texts (ResourceScope's and XmlFileManager's names
    /// and paths). What it holds is in no file: a text is given back as its key ("#245"), as a
    /// missing string table gives it; nothing is decoded.
    /// </summary>
    internal static class AssistantDictionary
    {
        internal static string RegisterBitmap(int key) => "#" + key;
    }
}
