namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Static readonly field of its own type, never assigned, so it reads null.
    /// </summary>
    internal sealed class ToolboxCollection
    {
        internal static readonly ToolboxCollection lastContainer;
    }
}
