/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler

{
    internal sealed class ActivatorDesigner
    {
        internal static readonly ActivatorDesigner lineSet;
    }
}
