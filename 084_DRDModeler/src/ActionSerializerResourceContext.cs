/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionSerializerResourceContext
    {
        protected internal static readonly ActionSerializerResourceContext lineSet;
    }
}
