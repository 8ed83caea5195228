namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Sealed class with one uninitialized static readonly self-typed field, null.
    /// </summary>
    internal sealed class ToolbarStack
    {
        internal static readonly ToolbarStack lastContainer;
    }
}
