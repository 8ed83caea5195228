namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for ToolboxTree.
    /// </summary>
    internal sealed class ToolboxTree {
        /// <summary>
        /// Callers always get null, as this class never assigns the field.
        /// </summary>
        protected internal static readonly ToolboxTree previousData;
    }
}
