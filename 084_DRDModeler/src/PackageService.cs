/*
 * Two sealed classes whose lone static readonly lastNode fields have no initializer and read as
 * null.
 */
namespace DRDModeler
{
    internal sealed class PackageServiceActionDesigner
    {
        internal static readonly PackageServiceActionDesigner lastNode;
    }

    internal sealed class PackageServiceContextStack
    {
        protected internal static readonly PackageServiceContextStack lastNode;
    }
}
