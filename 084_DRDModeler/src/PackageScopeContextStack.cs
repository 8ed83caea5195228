/*
 * Sealed class with a single static readonly field that is left null.
 */
namespace DRDModeler
{
    internal sealed class PackageScopeContextStack
    {
        protected internal static readonly PackageScopeContextStack lastNode;
    }
}
