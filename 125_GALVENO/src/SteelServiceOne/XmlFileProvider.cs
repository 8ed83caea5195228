namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for XmlFileProvider.
    /// </summary>
    sealed class XmlFileProvider {
        /// <summary>
        /// This static field is never assigned and so always holds null.
        /// </summary>
        protected internal static readonly XmlFileProvider previousData;
    }
}
