/*
 * Both sealed classes here hold just one static readonly field of their own type, and it is left
 * null.
 */
namespace DRDModeler
{
    internal sealed class NetworkFactoryActionDesigner
    {
        protected internal static readonly NetworkFactoryActionDesigner lastNode;
    }

    internal sealed class NetworkFactoryContextStack
    {
        protected internal static readonly NetworkFactoryContextStack lastNode;
    }
}
