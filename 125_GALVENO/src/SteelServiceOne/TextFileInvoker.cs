namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for TextFileInvoker.
    /// </summary>
    sealed class TextFileInvoker {
        /// <summary>
        /// Only this class could assign it, and it never does, so it is null.
        /// </summary>
        protected internal static readonly TextFileInvoker previousData;
    }
}
