namespace SyneLin.Controls.PropertyGrid
{
    /// <summary>
    /// The ids of the property grid's categories that the pages name (026's result class page puts its
    /// rows under Common).
    /// </summary>
    public static class CategoryName
    {
        /// <summary>
        /// The category of a page's general rows.
        /// </summary>
        public const string Common = "Common";
    }
}
