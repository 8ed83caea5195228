namespace SyneLin.DRDesignCalculator
{
    /// <summary>
    /// The calculator's hidden string table by number. Its data is not in the tree, so a string
    /// comes back as its key ("#-37"); nothing is decoded.
    /// </summary>
    public static class Strings
    {
        public static string GetResourceString(int key)
        {
            return "#" + key;
        }
    }
}
