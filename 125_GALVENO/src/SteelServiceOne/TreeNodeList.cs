namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for TreeNodeList.
    /// </summary>
    sealed class TreeNodeList {
        /// <summary>
        /// Keeps the default null; readonly prevents any assignment from other types.
        /// </summary>
        internal static readonly TreeNodeList previousData;
    }
}
