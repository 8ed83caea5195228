/*
 * Provides one helper, SortBitmap, which always returns the empty string.
 */
using System;
#pragma warning disable 1591

namespace GALVENO.SteelServiceOne
{
    /// <summary>
    /// ToolboxContext
    /// </summary>
    internal static class ToolboxContext
    {
        internal static string SortBitmap()
        {
            return String.Empty;
        }
    }
}
