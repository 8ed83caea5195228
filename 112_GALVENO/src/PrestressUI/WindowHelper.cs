namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Sealed class with a single static readonly self-typed field, null.
    /// </summary>
    internal sealed class WindowHelper
    {
        internal static readonly WindowHelper lastContainer;
    }
}
