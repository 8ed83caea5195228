namespace App
{
    /// <summary>
    /// The BIM link's string table. Its text is hidden and not in the tree: an entry gives back its
    /// key ("#2708"); nothing is decoded.
    /// </summary>
    internal static class StringTable
    {
        internal static string c1e8a1deb8085032983d832a564241871(int key)
        {
            return "#" + key.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
