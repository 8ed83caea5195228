namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Sealed class whose static readonly field of its type stays null.
    /// </summary>
    internal sealed class VectorScope
    {
        internal static readonly VectorScope lastContainer;
    }
}
