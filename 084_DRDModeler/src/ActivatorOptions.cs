/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActivatorOptions
    {
        internal static readonly ActivatorOptions lineSet;
    }
}
