namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for TreeNode.
    /// </summary>
    internal sealed class TreeNode {
        /// <summary>
        /// No code in this class writes it, so it stays null throughout.
        /// </summary>
        protected internal static readonly TreeNode previousData;
    }
}
