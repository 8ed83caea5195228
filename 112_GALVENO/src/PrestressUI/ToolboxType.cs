namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Sealed class; one static readonly field of its type, unset, null.
    /// </summary>
    internal sealed class ToolboxType
    {
        protected internal static readonly ToolboxType lastContainer;
    }
}
