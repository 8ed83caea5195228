/*
 * Sealed class whose only field, which is static and readonly, stays null.
 */
namespace DRDModeler
{
    internal sealed class PackageLoaderContextStack
    {
        protected internal static readonly PackageLoaderContextStack lastNode;
    }
}
