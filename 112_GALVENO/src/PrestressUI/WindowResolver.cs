namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Sealed class declaring only a static readonly self-typed null field.
    /// </summary>
    internal sealed class WindowResolver
    {
        internal static readonly WindowResolver lastContainer;
    }
}
