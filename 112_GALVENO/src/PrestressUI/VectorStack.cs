namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Contains just a static readonly self-typed field, left at null.
    /// </summary>
    internal sealed class VectorStack
    {
        internal static readonly VectorStack lastContainer;
    }
}
