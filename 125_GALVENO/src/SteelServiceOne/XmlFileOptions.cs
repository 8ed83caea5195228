namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for XmlFileOptions.
    /// </summary>
    sealed class XmlFileOptions {
        /// <summary>
        /// Callers see null here, because the class never sets this.
        /// </summary>
        protected internal static readonly XmlFileOptions previousData;
    }
}
