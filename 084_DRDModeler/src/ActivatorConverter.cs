/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler

{
    internal sealed class ActivatorConverter
    {
        protected internal static readonly ActivatorConverter lineSet;
    }
}
