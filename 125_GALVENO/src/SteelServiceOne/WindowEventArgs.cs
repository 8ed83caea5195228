namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for WindowEventArgs.
    /// </summary>
    sealed class WindowEventArgs {
        /// <summary>
        /// The default null is never replaced, since nothing assigns this field.
        /// </summary>
        internal static readonly WindowEventArgs previousData;
    }
}
