namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for ToolbarLoader.
    /// </summary>
    sealed class ToolbarLoader {
        /// <summary>
        /// With no initializer, this static field keeps its default of null.
        /// </summary>
        internal static readonly ToolbarLoader previousData;
    }
}
