namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for XmlFileHelper.
    /// </summary>
    sealed class XmlFileHelper {
        /// <summary>
        /// Readonly without assignment in this class, so its value stays null.
        /// </summary>
        protected internal static readonly XmlFileHelper previousData;
    }
}
