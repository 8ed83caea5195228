namespace Singletons
{
    /// <summary>
    /// The start-up program's string table. Its text is hidden and not in the tree: an entry gives
    /// back its key ("#5716"); nothing is decoded. The commands read it under two names.
    /// </summary>
    internal static class ResourceStringTable
    {
        internal static string GetString(int key)
        {
            return "#" + key.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static string Get(int key)
        {
            return GetString(key);
        }
    }
}
