namespace App.Licensing
{
    /// <summary>
    /// The licensing component's hidden text table, read by <see cref="AssemblyInvoker"/>. The table
    /// is not in the tree: an entry gives its key as its text ("#4401") and nothing is decoded.
    /// </summary>
    internal static class MessageCatalog
    {
        internal static string GetString(int id)
        {
            return "#" + id;
        }
    }
}
