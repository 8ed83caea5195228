namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for SymbolCollection.
    /// </summary>
    sealed class SymbolCollection {
        /// <summary>
        /// No initializer or static constructor assigns this, so it always stays null.
        /// </summary>
        internal static readonly SymbolCollection previousData;
    }
}
