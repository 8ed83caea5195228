namespace GALVENO.PrestressUI
{
    /// <summary>
    /// One static readonly field of this type, unassigned, defaulting to null.
    /// </summary>
    internal sealed class WindowType
    {
        protected internal static readonly WindowType lastContainer;
    }
}
