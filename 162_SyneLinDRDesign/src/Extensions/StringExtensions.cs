namespace SyneLin.DRDesign.Extensions
{
    /// <summary>
    /// The string tests the DR design's wrappers call on the scripts of their data.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>Gets whether the text is null, empty or only white space.</summary>
        public static bool IsNullOrWhiteSpace(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }
    }
}
