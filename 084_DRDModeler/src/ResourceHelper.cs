namespace DRDModeler
{
    /// <summary>
    /// Paths of the editor's resources (images under a resource folder).
    /// </summary>
    internal static class ResourceHelper
    {
        /// <summary>
        /// Joins a resource folder and a file name with one '/' between them ("Images" and "ok.png"
        /// give "Images/ok.png"); an empty folder gives the name alone.
        /// </summary>
        internal static string Combine(string folder, string name)
        {
            if (string.IsNullOrEmpty(folder))
            {
                return name;
            }
            return folder.TrimEnd('/', '\\') + "/" + (name ?? string.Empty).TrimStart('/', '\\');
        }
    }
}
