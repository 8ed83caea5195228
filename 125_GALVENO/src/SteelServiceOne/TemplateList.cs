namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for TemplateList.
    /// </summary>
    sealed class TemplateList {
        /// <summary>
        /// No static constructor sets this, so it always remains null.
        /// </summary>
        protected internal static readonly TemplateList previousData;
    }
}
