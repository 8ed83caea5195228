/*
 * Declares a pair of sealed classes, each with a static readonly self-typed field left at null.
 */
namespace DRDModeler
{
    internal sealed class NetworkStackActionDesigner
    {
        internal static readonly NetworkStackActionDesigner lastNode;
    }

    internal sealed class NetworkStackContextStack
    {
        protected internal static readonly NetworkStackContextStack lastNode;
    }
}
