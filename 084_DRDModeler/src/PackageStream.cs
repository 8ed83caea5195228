/*
 * Declares two sealed classes, each with a single static readonly self-typed field kept at null.
 */
namespace DRDModeler
{
    internal sealed class PackageStreamActionDesigner
    {
        protected internal static readonly PackageStreamActionDesigner lastNode;
    }

    internal sealed class PackageStreamContextStack
    {
        internal static readonly PackageStreamContextStack lastNode;
    }
}
