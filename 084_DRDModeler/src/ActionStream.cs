/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionStream
    {
        protected internal static readonly ActionStream lineSet;
    }
}
