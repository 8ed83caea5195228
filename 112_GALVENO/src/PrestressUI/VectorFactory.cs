namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Only member is a static readonly self-typed field that reads null.
    /// </summary>
    internal sealed class VectorFactory
    {
        internal static readonly VectorFactory lastContainer;
    }
}
