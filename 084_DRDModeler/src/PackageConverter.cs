/*
 * Two sealed classes, each holding one static readonly self-typed field that always reads as null.
 */
namespace DRDModeler
{
    internal sealed class PackageConverterActionDesigner
    {
        protected internal static readonly PackageConverterActionDesigner lastNode;
    }

    internal sealed class PackageConverterContextStack
    {
        internal static readonly PackageConverterContextStack lastNode;
    }
}
