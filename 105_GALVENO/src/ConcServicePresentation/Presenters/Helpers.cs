using System.Linq;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Helpers of the protocol's HTML tables.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Gives the text without its control characters (line breaks, tabs and the like), so a
        /// name or description typed by the user stays on one table line; null stays null.
        /// </summary>
        public static string RemoveControlChars(string text)
        {
            return text == null ? null : new string(text.Where(c => !char.IsControl(c)).ToArray());
        }
    }
}
