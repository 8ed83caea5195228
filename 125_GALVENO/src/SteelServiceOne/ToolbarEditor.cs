namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for ToolbarEditor.
    /// </summary>
    internal sealed class ToolbarEditor {
        /// <summary>
        /// This field is never assigned, so every read yields null.
        /// </summary>
        protected internal static readonly ToolbarEditor previousData;
    }
}
