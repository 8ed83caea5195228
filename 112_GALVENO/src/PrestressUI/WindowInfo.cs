namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Holds one static readonly field of its type, never set, null.
    /// </summary>
    internal sealed class WindowInfo
    {
        internal static readonly WindowInfo lastContainer;
    }
}
