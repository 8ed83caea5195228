namespace App
{
    /// <summary>
    /// The BIM link's string table. Its text is hidden and not in the tree: an entry gives back its
    /// key ("#2708"); nothing is decoded.
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int key)
        {
            return "#" + key.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
