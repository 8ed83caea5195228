namespace Singletons
{
    /// <summary>
    /// The result readers' hidden string table (file names and folders). It decodes nothing: a text comes
    /// back as its key ("#355").
    /// </summary>
    internal static class NumberFactory
    {
        internal static string GetString(int key)
        {
            return "#" + key;
        }

        /// <summary>
        /// The same text as <see cref="GetString"/>, under the readers' other name.
        /// </summary>
        internal static string Create(int key)
        {
            return GetString(key);
        }
    }
}
