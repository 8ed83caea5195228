/*
 * Two sealed classes; the context stack has both lastNode and idCollection as static readonly
 * self-typed fields, and every field here remains null.
 */
namespace DRDModeler
{
    internal sealed class PackageProviderActionDesigner
    {
        protected internal static readonly PackageProviderActionDesigner lastNode;
    }

    internal sealed class PackageProviderContextStack
    {
        protected internal static readonly PackageProviderContextStack lastNode;
        internal static readonly PackageProviderContextStack idCollection;
    }
}
