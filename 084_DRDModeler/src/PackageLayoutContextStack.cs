/*
 * Sealed class with a lone static readonly field that keeps the value null.
 */
namespace DRDModeler
{
    internal sealed class PackageLayoutContextStack
    {
        protected internal static readonly PackageLayoutContextStack lastNode;
    }
}
