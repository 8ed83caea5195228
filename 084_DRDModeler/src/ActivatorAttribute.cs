/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorAttribute
    {
        internal static readonly ActivatorAttribute lineSet;
    }
}
