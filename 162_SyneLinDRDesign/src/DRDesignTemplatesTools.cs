namespace SyneLin.DRDesign
{
    /// <summary>
    /// Helpers of the DR-Design templates and their commands.
    /// </summary>
    public static class DRDesignTemplatesTools
    {
        /// <summary>
        /// Whether the licence enables the advanced module: the session's licence values hold a
        /// non-zero value under 1029 (IsAdvancedModule), as the connection editor reads it. Without
        /// a licence value the module is not available.
        /// </summary>
        public static bool AdvancedModuleAvailable()
        {
            object value;
            return CI.Common.DE.Instance.Data.TryGetValue(1029, out value) && value != null && (uint)value > 0;
        }
    }
}
