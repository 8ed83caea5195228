/*
 * Two sealed classes whose static readonly self-typed fields have no initializer and keep the
 * value null.
 */
namespace DRDModeler
{
    internal sealed class OutlineResolverActionDesigner
    {
        protected internal static readonly OutlineResolverActionDesigner lastNode;
    }

    internal sealed class OutlineResolverContextStack
    {
        internal static readonly OutlineResolverContextStack lastNode;
    }
}
