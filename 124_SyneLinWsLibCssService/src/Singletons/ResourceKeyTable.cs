namespace Singletons
{
    /// <summary>
    /// The string table that hides the resource keys of 124's Resources piece (Resources.10): the
    /// table isn't in the tree, so an entry gives its own number as the key ("#1267"), as a
    /// missing string table entry does. Nothing is decoded.
    /// </summary>
    internal static class ResourceKeyTable
    {
        internal static string GetKey(int index)
        {
            return "#" + index;
        }
    }
}
