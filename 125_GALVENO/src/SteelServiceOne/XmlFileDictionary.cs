namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for XmlFileDictionary.
    /// </summary>
    sealed class XmlFileDictionary {
        /// <summary>
        /// Never initialized, so this field reads null in every case.
        /// </summary>
        protected internal static readonly XmlFileDictionary previousData;
    }
}
