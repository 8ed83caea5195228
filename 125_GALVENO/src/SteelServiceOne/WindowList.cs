namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for WindowList.
    /// </summary>
    internal sealed class WindowList {
        /// <summary>
        /// Always null; no code in this class sets the readonly field.
        /// </summary>
        internal static readonly WindowList previousData;
    }
}
