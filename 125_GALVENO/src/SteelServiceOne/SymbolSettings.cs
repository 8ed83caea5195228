namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for SymbolSettings.
    /// </summary>
    sealed class SymbolSettings {
        /// <summary>
        /// Never assigned here, so it is always null and callers must check.
        /// </summary>
        internal static readonly SymbolSettings previousData;
    }
}
