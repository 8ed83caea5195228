/*
 * Declares two sealed classes whose lone static readonly lastNode fields keep their null default.
 */
namespace DRDModeler
{
    internal sealed class PackageContextContextStack
    {
        protected internal static readonly PackageContextContextStack lastNode;
    }

    internal sealed class PackageContextStack
    {
        protected internal static readonly PackageContextStack lastNode;
    }
}
