namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for VectorStream.
    /// </summary>
    internal sealed class VectorStream {
        /// <summary>
        /// Stays null: the class has no initializer or static constructor.
        /// </summary>
        internal static readonly VectorStream previousData;
    }
}
