/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler

{
    internal sealed class ActivatorStream
    {
        protected internal static readonly ActivatorStream lineSet;
    }
}
