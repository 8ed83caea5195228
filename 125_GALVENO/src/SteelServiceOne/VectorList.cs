namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for VectorList.
    /// </summary>
    internal sealed class VectorList {
        /// <summary>
        /// Always null because nothing in this class initializes it.
        /// </summary>
        protected internal static readonly VectorList previousData;
    }
}
