namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for ToolboxSite.
    /// </summary>
    internal sealed class ToolboxSite {
        /// <summary>
        /// Readonly and never set here, so its value is always null.
        /// </summary>
        protected internal static readonly ToolboxSite previousData;
    }
}
