using System;

namespace DRDModeler
{
    /// <summary>
    /// Turns a resource path into the Uri an image source is set from.
    /// </summary>
    internal static class UriHelper
    {
        /// <summary>
        /// A full Uri ("pack://...") stays absolute; a resource path is relative to the application.
        /// </summary>
        internal static Uri GetImageUri(string path)
        {
            return new Uri(path, UriKind.RelativeOrAbsolute);
        }
    }
}
