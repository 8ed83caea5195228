namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for ToolboxLoader.
    /// </summary>
    sealed class ToolboxLoader {
        /// <summary>
        /// Always null, since the class has no initializer or static constructor.
        /// </summary>
        internal static readonly ToolboxLoader previousData;
    }
}
