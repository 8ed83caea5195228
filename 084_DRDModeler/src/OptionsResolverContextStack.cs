/*
 * Sealed class with one static readonly self-typed field left null.
 */
namespace DRDModeler
{
    internal sealed class OptionsResolverContextStack
    {
        protected internal static readonly OptionsResolverContextStack lastNode;
    }
}
