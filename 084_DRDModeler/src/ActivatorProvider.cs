/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler

{
    internal sealed class ActivatorProvider
    {
        internal static readonly ActivatorProvider lineSet;
    }
}
