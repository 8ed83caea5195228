namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for Window.
    /// </summary>
    sealed class Window {
        /// <summary>
        /// Only a static constructor here could set it, and none exists, so null.
        /// </summary>
        protected internal static readonly Window previousData;
    }
}
