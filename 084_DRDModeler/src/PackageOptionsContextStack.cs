/*
 * Sealed class holding one static readonly self-typed field that is never set.
 */
namespace DRDModeler
{
    internal sealed class PackageOptionsContextStack
    {
        protected internal static readonly PackageOptionsContextStack lastNode;
    }
}
