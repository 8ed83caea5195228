/*
 * Declares two sealed classes whose only members are static readonly self-typed fields that remain
 * null.
 */
namespace DRDModeler
{
    internal sealed class NodeDictionaryActionDesigner
    {
        protected internal static readonly NodeDictionaryActionDesigner lastNode;
    }

    internal sealed class NodeDictionaryContextStack
    {
        internal static readonly NodeDictionaryContextStack lastNode;
    }
}
