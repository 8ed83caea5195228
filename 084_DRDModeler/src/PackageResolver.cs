/*
 * Two sealed classes, each exposing only a static readonly lastNode field that stays null.
 */
namespace DRDModeler
{
    internal sealed class PackageResolverActionDesigner
    {
        internal static readonly PackageResolverActionDesigner lastNode;
    }

    internal sealed class PackageResolverContextStack
    {
        protected internal static readonly PackageResolverContextStack lastNode;
    }
}
