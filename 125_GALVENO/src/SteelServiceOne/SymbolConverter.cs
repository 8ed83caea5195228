namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for SymbolConverter.
    /// </summary>
    sealed class SymbolConverter {
        /// <summary>
        /// Nothing in this class assigns this field, so readers always get null.
        /// </summary>
        internal static readonly SymbolConverter previousData;
    }
}
