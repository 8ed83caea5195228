/*
 * Two sealed classes whose internal static readonly lastNode fields are never assigned.
 */
namespace DRDModeler
{
    internal sealed class PackageTokenActionDesigner
    {
        internal static readonly PackageTokenActionDesigner lastNode;
    }

    internal sealed class PackageTokenContextStack
    {
        internal static readonly PackageTokenContextStack lastNode;
    }
}
