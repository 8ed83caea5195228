namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for SymbolEditor.
    /// </summary>
    sealed class SymbolEditor {
        /// <summary>
        /// Readonly with no assignment in this class means it always holds null.
        /// </summary>
        protected internal static readonly SymbolEditor previousData;
    }
}
